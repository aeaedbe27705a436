/*
 * Doubly linked node around a reference-type value; the path finder sets Previous while searching
 * and Next when tracing a found path.
 */
using UnityEngine;
using System;
using LittleEmpire2.Base.Algorithms;

namespace LittleEmpire2.Base.Algorithms
{
    public class LinkedNode<Type> where Type:class
    {
        public LinkedNode<Type> Previous = null;
        public Type Value = null;
        public LinkedNode<Type> Next = null;
        public LinkedNode()
        {
        }

        public LinkedNode(Type value)
        {
            this.Value = value;
        }
    }

}
