/*
 * Keeps a rigidbody floating until a collision, then lets it fall and, after 3 seconds, fades its
 * alpha by 0.05 every 0.1 seconds. A hit from layer 14 while active slams the controller once in
 * its current direction. Three seconds after impact, gravity and the collider are turned off, and
 * SetSolid restores both.
 */
using UnityEngine;
using System.Collections;

public class UseGravityOnCollision : MonoBehaviour
{
    ThirdPersonController controller;
    bool activo;

    public UseGravityOnCollision()
    {
        activo=true;
    }

    void Start()
    {
        NoGravity();
    }

    void funde()
    {
        if (gameObject.renderer.material.color.a > 0)
        {
            Color col = gameObject.renderer.material.color;
            // From alpha 1, about 20 steps reach zero, and then CancelInvoke stops every repeating
            // invoke on this component.
            col.a -= 0.05f;
            gameObject.renderer.material.color = col;
        }
        else
            CancelInvoke();
    }

    void SetSolid()
    {
        Color col = gameObject.renderer.material.color;
        col.a = 1;
        gameObject.renderer.material.color = col;
        collider.enabled = activo = true;
    }

    void NoGravity()
    {
        gameObject.rigidbody.useGravity = false;
    }



    IEnumerator OnCollisionEnter(Collision c)
    {
        gameObject.rigidbody.useGravity = true;
        InvokeRepeating("funde", 3, 0.1f);

        if (c.gameObject.layer == 14 && activo)
        {
            controller.Slam(controller.GetDirection());
            activo = false;
        }
        yield return new WaitForSeconds(3);
        NoGravity();
        collider.enabled = false;
    }

    void Main()
    {
        controller = (ThirdPersonController)GameObject.Find("player").GetComponent("ThirdPersonController");
    }
}
