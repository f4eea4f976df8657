/*
 * A moving platform that steps its object back and forth every 0.02 s, along x when side_2_side is
 * true and along y otherwise. It travels between its start position and that position plus or
 * minus range, and sends changeDir to the gear object at each turn. fromLeft and fromDown pick
 * which side of the start the span lies on; each one left false reverses the gear's rotSpeed once.
 * A layer-14 collider in the trigger makes the player controller parent to the platform.
 */
using UnityEngine;

[System.Serializable]
public class Deslizador : MonoBehaviour
{
    public float range;
    public bool working = true;
    public float speed = 1.0f;
    public GameObject gear;
    public bool fromLeft;
    public bool fromDown;
    public bool side_2_side = true;
    private bool upDown;
    private bool left = true;
    private bool down = true;
    private Vector3 origen;
    private Transform myT;
    private ThirdPersonController controller;

     public virtual void Start()
    {
        myT = gameObject.transform;
        origen = gameObject.transform.position;
        controller = (ThirdPersonController)GameObject.Find("player").GetComponent("ThirdPersonController");
        RotaGear gearScript = (RotaGear)gear.GetComponent("RotaGear");
        {
            if (!fromLeft)
            {
                // With both flags false the two sign flips cancel, and rotSpeed keeps its original
                // sign.
                gearScript.rotSpeed = gearScript.rotSpeed * -1;
                left=false;
            }
            if (!fromDown) 
            {
                gearScript.rotSpeed = gearScript.rotSpeed * -1;
                down=false;
            }
            // Speed is cut to 80% once at start. step in mueve is the distance covered per
            // 0.02-second call, so speed stays in units per second.
            this.speed *= 0.8f;
            InvokeRepeating("mueve", 0.1f, 0.02f);
        }
    }

     public virtual void mueve()
    {
        // This is recomputed each call from side_2_side, so exactly one of the two axis blocks
        // below runs.
        upDown=!side_2_side;
        if (working)
        {
            float step = speed * 0.02f;
            if (upDown)
            {
                // The span is origen.y - range to origen.y. Start set down to false on this path,
                // so the first call steps up once, reaches origen.y and turns downward at once.
                if(!fromDown) //  Si viene del suelo
                {
                    if(down)
                    {
                        myT.Translate(new Vector3(0, -1, 0) * step);
                        if(!(myT.position.y>origen.y-range))
                        {
                            down = false;
                            gear.SendMessage("changeDir");
                        }
                    }
                    else
                    {
                        myT.Translate(new Vector3(0, 1, 0) * step);
                        if(!(myT.position.y<origen.y))
                        {
                            down = true;
                            gear.SendMessage("changeDir");
                        }
                    }
                }
                else //  Si viene del cielo
                {
                    // The span is origen.y to origen.y + range. down starts true, so the first
                    // call steps down once to origen.y, turns, and then climbs.
                    if(!down)
                    {
                        myT.Translate(new Vector3(0, 1, 0) * step);
                        if(!(myT.position.y<origen.y+range))
                        {
                            down = true;
                            gear.SendMessage("changeDir");
                        }
                    }
                    else
                    {
                        myT.Translate(new Vector3(0, -1, 0) * step);
                        if(!(myT.position.y>origen.y))
                        {
                            down = false;
                            gear.SendMessage("changeDir");
                        }
                    }
                }
            }
            //  SIDE 2 SIDE
            if(side_2_side)
            {
                // The span is origen.x - range to origen.x. left starts false on this path, so the
                // platform takes one step right, turns and heads left.
                if(!fromLeft) //  Si viene de la derecha
                {
                    if(left)
                    {
                        myT.Translate(new Vector3(-1, 0, 0) * step);
                        if(!(myT.position.x>origen.x-range))
                        {
                            left = false;
                            gear.SendMessage("changeDir");
                        }
                    }
                    else
                    {
                        myT.Translate(new Vector3(1, 0, 0) * step);
                        if(!(myT.position.x<origen.x))
                        {
                            left = true;
                            gear.SendMessage("changeDir");
                        }
                    }
                }
                else //  Si viene de la izquierda
                {
                    // The span is origen.x to origen.x + range. left starts true, so after one
                    // step left the platform turns and heads right.
                    if(!left)
                    {
                        // transform here is the same Transform that myT holds.
                        transform.Translate(new Vector3(1, 0, 0) * step);
                        if(!(transform.position.x<origen.x+range))
                        {
                            left = true;
                            gear.SendMessage("changeDir");
                        }
                    }
                    else
                    {
                        myT.Translate(new Vector3(-1, 0, 0) * step);
                        if(!(myT.position.x>origen.x))
                        {
                            left = false;
                            gear.SendMessage("changeDir");
                        }
                    }
                }
            }
        }
    }

     public virtual void OnTriggerEnter( Collider other )
    {
        // Enter and Stay both parent, so a collider already inside is parented later, once
        // isMatado() turns false.
        if(other.gameObject.layer==14 && !controller.isMatado()) controller.setParent(gameObject);//  Parentea el gameObject que lo contiene,
    }

     public virtual void OnTriggerExit( Collider other )
    {
        // This runs for any collider leaving, with no layer or isMatado check.
        controller.parentOut();// Rompe el parenting
    }

     public virtual void OnTriggerStay( Collider other )
    {
        if(other.gameObject.layer==14 && !controller.isMatado()) controller.setParent(gameObject);//  Parentea el gameObject que lo contiene,
    }

     public virtual void activar()
    {
        // With working false the platform stays still while mueve keeps being invoked; setting it
        // true lets it move again.
        working = true;
    }
}
