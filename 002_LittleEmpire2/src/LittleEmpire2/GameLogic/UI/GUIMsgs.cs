/*
 * Payload classes for the GUI message system. Each subclass of GUIMsg passes its message string to
 * the base constructor and adds settable fields for the data it carries. These range from generic
 * int, long, float and string slots to an account and password, a logic object to delete, and
 * building-creation info.
 */
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Carries an int, a world position and a screen position; each stays zero until the sender
    /// sets it.
    /// </summary>
    class XGUIMsg : GUIMsg
    {
        private int param;

        public int Param
        {
            get { return param; }
            set { param = value; }
        }

        private Vector3 position;

        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Vector2 screenPosition;

        public Vector2 ScreenPosition
        {
            get { return screenPosition; }
            set { screenPosition = value; }
        }
        
        public XGUIMsg(string msg) : base(msg)
        {
        }
    }

    class AccountLoginMsg : GUIMsg
    {
        private string account;

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public AccountLoginMsg(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// Three int and three string slots. Unset ints read as 0 and unset strings as null, so a
    /// receiver cannot tell an unset int from 0.
    /// </summary>
    class IntStringParamsMsg : GUIMsg
    {
        private int intParam1;

        public int IntParam1
        {
            get { return intParam1; }
            set { intParam1 = value; }
        }

        private int intParam2;

        public int IntParam2
        {
            get { return intParam2; }
            set { intParam2 = value; }
        }

        private int intParam3;

        public int IntParam3
        {
            get { return intParam3; }
            set { intParam3 = value; }
        }

        private string strParam1;

        public string StrParam1
        {
            get { return strParam1; }
            set { strParam1 = value; }
        }

        private string strParam2;

        public string StrParam2
        {
            get { return strParam2; }
            set { strParam2 = value; }
        }

        private string strParam3;

        public string StrParam3
        {
            get { return strParam3; }
            set { strParam3 = value; }
        }

        public IntStringParamsMsg(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// One slot each of int, long, float and string; unset values read as 0 or null.
    /// </summary>
    class QuickParamMsg : GUIMsg
    {
        private int intParam;

        public int IntParam
        {
            get { return intParam; }
            set { intParam = value; }
        }

        private long longParam;

        public long LongParam
        {
            get { return longParam; }
            set { longParam = value; }
        }

        private float floatParam;

        public float FloatParam
        {
            get { return floatParam; }
            set { floatParam = value; }
        }

        private string stringParam;

        public string StringParam
        {
            get { return stringParam; }
            set { stringParam = value; }
        }

        public QuickParamMsg(string msg) : base(msg)
        {
        }
    }

    class DeleteBoxItemMsg : GUIMsg
    {
        /// <summary>
        /// A public field rather than a property like the classes above; it is null until the
        /// sender assigns it.
        /// </summary>
        public LogicObjs.LogicObj item; 

        public DeleteBoxItemMsg(string msg)
            : base(msg)
        {
        }
    }

    class CreateBuildingMsg : GUIMsg
    {
        public BuildingCreateInfo bci;

        public CreateBuildingMsg(string msg)
            : base(msg)
        {
        }
    }
}
