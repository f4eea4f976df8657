/*
 * Chooses the player's legacy Animation clips each LateUpdate from the ThirdPersonController's
 * speed, jump and repair state. Run and walk share a synced layer, and the idle, bored and repair
 * clips sit below them. Jump, fall, land and death clips sit on higher layers, so they override
 * locomotion. idleTime records when the player came to rest and drives the bored clip. The
 * muriendo flag, set by the Muere coroutine, suspends all of this while the death clip plays.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Third Person Player/Third Person Player Animation")]

public class ThirdPersonPlayerAnimation : MonoBehaviour
{
    public float runSpeedScale = 1f;
    public float walkSpeedScale = 1f;

    bool muriendo=false;
    bool muriendoAnim=false;
	private float idleTime;
    ThirdPersonController playerController;
    GameInterfaz interfaz;
	
	void Start()
    {
        playerController = (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
        // Requires a scene object named Interfaz with a GameInterfaz component; its
        // toolsActivados[0] gates the bored clip later.
        interfaz = (GameInterfaz)GameObject.Find("Interfaz").GetComponent("GameInterfaz");
        animation.wrapMode = WrapMode.Loop;
        
        // use layers to sync the blending on both the walking and running animation. It also have the sideeffect,
        // that the mixing amount is equal over time.
        animation["run"].layer = -1;
        animation["walk"].layer = -1;
        animation["idle"].layer = -2;
        animation["aburrido"].layer = -2;
        animation["repara"].layer = -2;
        animation["repara"].wrapMode = WrapMode.Loop;
        animation.SyncLayer(-1);

        //JUMP STUFF
        animation["jump"].layer = 10;
        animation["jump"].wrapMode = WrapMode.ClampForever;
        animation["jump"].layer = 9;
        animation["jumpIni"].wrapMode = WrapMode.ClampForever;
        animation["jumpfall"].layer = 11;
        animation["jumpfall"].wrapMode = WrapMode.Loop;
        animation["jumpland"].layer = 12;
        animation["jumpland"].wrapMode = WrapMode.Once;

		//DEATH STUFF
		animation["death"].layer = 20;
		animation["death"].wrapMode = WrapMode.Once;

        animation.Stop();
        animation.Play("aburrido");
    }

    void LateUpdate()
    {
        //Si el personaje no ha muerto
            if (!muriendo)
            {
                float speed = playerController.GetSpeed();
                // Speeds above the controller's walkSpeed run and speeds above 0.1 walk; any
                // movement clears idleTime, so the bored timer starts over.
                if (speed > playerController.walkSpeed)
                {
                    idleTime = 0;
                    animation.CrossFade("run");
                }
                else if (speed > 0.1f)
                {
                    idleTime = 0;
                    animation.CrossFade("walk");
                }
                else
                {
                    animation.Blend("walk", 0, 0.3f);
                    animation.Blend("run", 0, 0.3f);
                    animation.Blend("run", 0, 0.3f);

                    // idleTime is still zero on the first still frame and is only stamped at the
                    // end of LateUpdate, so this choice starts a frame later. With idleTime = 10,
                    // the bored clip fades in once Time.time passes 14, if the player is not
                    // repairing and the first tool is on; otherwise idle plays unless repairing or
                    // about to jump.
                    if (idleTime > 0)
                    if (Time.time - idleTime > 4 && !playerController.isFixing() && interfaz.toolsActivados[0])
                    {
                         animation.CrossFade("aburrido", 0.2f);
                    }
                    else if (!playerController.isFixing() && !playerController.isPreJump())
                        animation.Play("idle");
                }

                animation["run"].normalizedSpeed = runSpeedScale;
                animation["walk"].normalizedSpeed = walkSpeedScale;

                //JUMP
                if (playerController.IsJumping())
                {
                    // A controlled descent only keeps the timer cleared; past the apex the player
                    // is detached with parentOut and the fall loop fades in, otherwise the rising
                    // jump clip plays.
                    if (playerController.IsControlledDescent())
                    {
                        idleTime = 0;
                    }
                    else if (playerController.HasJumpReachedApex())
                    {
                        idleTime = 0;
                        playerController.parentOut();
                        animation.CrossFade("jumpfall", 0.2f);
                    }
                    else
                    {
                        idleTime = 0;
                        if (!muriendo)
                            animation.CrossFade("jump", 0.2f);
                    }
                }
                else
                {
                    // When not jumping but not grounded within the controller's timeout, the fall
                    // loop is started once; on regaining the ground while it is still enabled, all
                    // clips stop and idle or the repair loop plays.
                    if (!playerController.IsGroundedWithTimeout())
                    {
                        if (!animation["jumpfall"].enabled && !playerController.isFixing())
                        {
                            animation.CrossFade("jumpfall", 0.2f);
                        }
                    }
                    else if (animation["jumpfall"].enabled)
                    {
                        animation.Stop();
                        idleTime = 0;
                        if (!playerController.isFixing())
							animation.Play("idle");
						else
							animation.Play("repara");
                    }
                }
                // Stamps the moment of rest only while idleTime is zero, so the stamp holds until
                // movement or a jump clears it.
                if (speed < 0.1f)
                    if (idleTime == 0)
                        idleTime = Time.time;
            }            
    }

    void DidLand()
    {
        // During death the death clip is left running, but jumpland still plays on its lower
        // layer.
        if(!muriendo)
		    animation.Stop();
		animation.Play("jumpland");
    }

    void DidButtStomp()
    {
        animation.CrossFadeQueued("jumpland",0.2f);
    }

    void goIdle()
    {
        idleTime = 0.0f;
		animation.Play("idle");
    }

	/// <summary>
	/// Holds off LateUpdate for one second of the death clip, then sends finMuere to this object's
	/// components and returns to idle.
	/// </summary>
	IEnumerator Muere()
	{
        muriendo = true;
		animation.Stop();
		animation.Play("death");
		yield return new WaitForSeconds(1);
		SendMessage("finMuere");
        animation.Stop();
        animation.Play("idle");

        muriendo = false;
	}

    void revive()
    {
        muriendo = false;
    }

    void DidWallJump()
    {
        animation.Play("jump");

    }
}
