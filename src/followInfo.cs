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
        // Keeps the info panel 0.8 right of and 1.7 above the player, always at z 0.
        float xx = player.position.x + 0.8f;
        Vector3 vo = myT.position;
        vo.x = xx;
        myT.position = vo;
        float yy = player.position.y + 1.7f;
        vo = myT.position;
        vo.y = yy;
        myT.position = vo;
        int zz = 0 ;
        vo = myT.position;
        vo.z = zz;
        myT.position = vo;
    }
}
