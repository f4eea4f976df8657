using UnityEngine;

/// <summary>
/// Settings object "GameIntro", kept from the intro: the touch-control mode chosen for the game.
/// </summary>
public class GameIntro : MonoBehaviour
{
    public int controlMode;

    public virtual int getControlMode()
    {
        return controlMode;
    }
}
