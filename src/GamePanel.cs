/*
 * Panel whose OnEnter and OnExit overrides are empty, so it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    public override void OnEnter(params object[] args)
    {
    }



    public override void OnExit()
    {

    }
}
