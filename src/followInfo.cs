/*
 * Each physics step places this object 0.8 units right of and 1.7 above the player, pinned to z =
 * 0.
 */
using UnityEngine;

public class followInfo : MonoBehaviour
{
    public Transform player;
    Transform myT;
    void Start()
    {
        myT = gameObject.transform;
    }

    void FixedUpdate()
    {
        Vector3 vo = myT.position;
        vo.x = player.position.x + 0.8f;
        myT.position = vo;
        vo = myT.position;
        vo.y = player.position.y + 1.7f;
        myT.position = vo;
        vo = myT.position;
        vo.z = 0;
        myT.position = vo;
    }
}
