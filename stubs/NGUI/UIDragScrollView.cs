// Stands in for the UI kit's UIDragScrollView: the part of a list item that lets it drag the scroll
// view above it, switched by its enabled flag. There is no pointer to drag with, so it passes nothing on.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
