using LittleEmpire2.GameLogic.UI;
using UnityEngine;

/// <summary>
/// Tracks drag state only; OnMove is cleared when a drag ends.
/// </summary>
public class HeroToBattleModel : MonoBehaviour
{
    private bool OnMove = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnClick()
    {
    }

    private void OnDrag(Vector2 delta)
    {
    }

    private void OnDragEnd()
    {
        this.OnMove = false;
    }
}
