/*
 * Runs a boss fight. A repeating timer calls selectAtaque, which picks a random attack coroutine
 * from a pool chosen by the current phase, estado. While no attack runs, Update turns the boss's
 * parent toward the player. Attacks either throw a box or barrel from a hand and later put it
 * back, or turn particle emitters, colliders and beam objects on and off for fixed times. Longer
 * scripted sequences move the camera with iTween, raise estado and set golpe, which
 * OnCollisionEnter reads to advance the fight one stage at a time until finTiraBarriles ends the
 * level.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BigBossAnims : MonoBehaviour
{
    public GameObject manoIzqT;
    public GameObject manoIzqB;
    public GameObject manoDchT;
    public GameObject manoDchB;
    public GameObject caja;
    public GameObject barril;
    public ParticleEmitter fire1;
    public ParticleEmitter fire2;
    public GameObject rayoLaser;
    public GameObject rayoElectrico;
    public ParticleEmitter humo;
    public ParticleEmitter chispas1;
    public GameObject contenedor1;
    public GameObject contenedor2;
    public Transform camPosDefault;
    public Transform camPosMata1;
    public Transform camPosMata2;
    public Transform camPosMata3;
    public Transform camPosMata4;
    public Transform camPosFin;
    public Transform botPosFin;
    public GameObject explosion1;
    public GameObject ManoSoldador;
    public GameObject ChispasSoldador;
    public ParticleEmitter HumoSoldador1;
    public ParticleEmitter HumoSoldador2;
    public GameObject Soldadura1;
    public GameObject Soldadura2;
    public GameObject grupoViga;
    public GameObject laViga;
    public Texture ojoRoto;
    public GameObject explosion2;
    public GameObject platBarriles;
    public GameObject explosion3;
    public GameObject campanaGrupo;
    public GameObject[] tracaFinal;
    public AudioClip[] sonidos;
    /// <summary>
    /// Start fills these position, rotation and parent fields so each throw coroutine can put its
    /// object back after the 6 second wait.
    /// </summary>
    private Vector3 origenCajaP;
    private Vector3 origenCajaR;
    private Transform origenCajaParent;
    private Vector3 origenBarrilP;
    private Vector3 origenBarrilR;
    private Transform origenBarrilParent;
    private bool stopFirstAttack= false ;
    /// <summary>
    /// Collision stage counter read by OnCollisionEnter. 0 and 1 are the two container hits, 2 is
    /// the beam hit, 3 to 8 count barrel hits, and 9 means the final sequence has started.
    /// </summary>
    private int golpe= 0 ;
    private Transform destino;
    private GameObject player;
    private Transform playerT;
    private ThirdPersonController playerS;
    /// <summary>
    /// Phase that picks the attack pool in selectAtaque. It is raised to 1, 2, 3 and 4 by the
    /// scripted sequences, or restored by updateBotAfterLoad.
    /// </summary>
    private int estado= 0 ;
    private Transform padreT;
    /// <summary>
    /// While true, Update keeps only the yaw of the parent instead of turning it fully toward the
    /// player. Each attack clears it partway through its coroutine.
    /// </summary>
    private bool attacking= false ;
    /// <summary>
    /// True during camera sequences. selectAtaque starts no attack while it is set.
    /// </summary>
    private bool striking= false ;
    /// <summary>
    /// Needs an object named "player" with a ThirdPersonController component, and the boss must
    /// have a parent transform; otherwise the lookups below fail.
    /// </summary>
    public virtual void  Start ()
    {
        player = GameObject.Find("player");
        playerT = player.transform;
        playerS = ((ThirdPersonController)(player.GetComponent("ThirdPersonController")));
        Camera.main.transform.position = camPosDefault.position;
        Camera.main.transform.eulerAngles = camPosDefault.eulerAngles;
        origenCajaP = caja.transform.position;
        origenCajaR = caja.transform.eulerAngles;
        // Stores this object's own parent, not the box's. That value is what the throw coroutines
        // later assign as the box's parent.
        origenCajaParent = gameObject.transform.parent;
        origenBarrilP = barril.transform.position;
        origenBarrilR = barril.transform.eulerAngles;
        origenBarrilParent = gameObject.transform.parent;
        // Clips play once unless overridden below. The BIT clips are put on layers 1 to 3 so the
        // higher layer wins if they overlap. The two shake clips loop until another clip is played
        // over them.
        animation.wrapMode = WrapMode.Once;
        animation["BITRecoge"].layer = 1;
        animation["BITLanza"].layer = 2;
        animation["BITGoIdle"].layer = 3;
        animation["Tiembla"].wrapMode = WrapMode.Loop;
        animation["TiemblaNB"].wrapMode = WrapMode.Loop;
        padreT = gameObject.transform.parent.gameObject.transform;
        // First attack pick after 1 second, then every 10 seconds until updateFrecuency replaces
        // the schedule.
        InvokeRepeating("selectAtaque", 1, 10);
    }
    
    /// <summary>
    /// CancelInvoke with no argument stops every pending Invoke on this behaviour, so the old
    /// selectAtaque schedule is dropped before the new one starts 1 second later.
    /// </summary>
    public virtual void  updateFrecuency ( float t  )
    {
        CancelInvoke();
        InvokeRepeating("selectAtaque", 1, t);
    }
    
    public virtual void  selectAtaque ()
    {
        // Random.Range with ints excludes the upper bound. Phase 0 draws 0 to 7, phase 1 draws 8
        // to 10, phase 2 draws 9 or 10, and phase 3 always gives 10. Any other estado, such as the
        // 4 set by tiraBarriles, leaves a at 0, which selects the box throw in case 0.
        var a= 0 ;
        if (estado == 0) a = UnityEngine.Random.Range(0,8);
          else if (estado == 1) a = UnityEngine.Random.Range(8,11);
          else if (estado == 2) a = UnityEngine.Random.Range(9,11);
          else if (estado == 3) a = 10;
        // While the player is fixing, or a scripted sequence runs, this tick is skipped entirely
        // and no attack waits for the next one.
        if ( !playerS.isFixing() && !striking )
        {
            switch ( a )
            {
                case 0:
                {
                    attacking= true ;
                    StartCoroutine(AtacaBIT());
                    break;
                }
                case 1:
                {
                    attacking= true ;
                    StartCoroutine(AtacaBIB());
                    break;
                }
                case 2:
                {
                    attacking= true ;
                    StartCoroutine(AtacaBDT());
                    break;
                }
                case 3:
                {
                    attacking= true ;
                    StartCoroutine(AtacaBDB());
                    break;
                }
                case 4:
                {
                    // Draw 4 starts nothing, so one tick in eight of phase 0 is a pause with no
                    // attack.
                    break;
                }
                case 5:
                {
                    attacking= true ;
                    StartCoroutine(ataqueFuego());
                    break;
                }
                case 6:
                {
                    attacking= true ;
                    StartCoroutine(ataqueRayo());
                    break;
                }
                case 7:
                {
                    attacking= true ;
                    StartCoroutine(ataqueRayoElectrico());
                    break;
                }
                case 8:
                {
                    attacking= true ;
                    StartCoroutine(ataqueFuegoNB());
                    break;
                }
                case 9:
                {
                    attacking= true ;
                    StartCoroutine(ataqueRayoNB());
                    break;
                }
                case 10:
                {
                    attacking= true ;
                    StartCoroutine(ataqueRayoElectricoNB());
                    break;
                }
            }
        }
    }
    
    public virtual void  Update ()
    {
        // Without an attack the whole parent faces the player, including pitch. During an attack,
        // pitch and roll are zeroed in two separate writes, each re-reading the angles, so only
        // the yaw remains.
        if ( !attacking ) padreT.LookAt(playerT);
          else 
        {
            var angulos= padreT.eulerAngles;
            angulos.z = 0;
            padreT.eulerAngles = angulos;
            angulos = padreT.eulerAngles;
            angulos.x = 0;
            padreT.eulerAngles = angulos;
        }
    }
    
    /// <summary>
    /// Plays one clip at a time on the shared AudioSource, replacing whatever was playing. An index
    /// outside sonidos throws.
    /// </summary>
    public virtual void  playAudio ( int i , bool l  )
    {
        audio.clip = sonidos[i];
        audio.loop = l;
        audio.Play();
    }
    
    /// <summary>
    /// Box throw from the upper left hand. It takes 0.8 seconds to pick up, 0.3 seconds to throw
    /// and 0.7 seconds to return to idle, then 6 seconds before reset. That is 7.8 seconds in
    /// total, so the box is back before the next 10 second pick.
    /// </summary>
    public virtual IEnumerator  AtacaBIT ()
    {
        playAudio(5, false);
        animation.Play("BITRecoge");
        caja.SendMessage("SetSolid");
        caja.SendMessage("NoGravity");
        yield return new WaitForSeconds(0.8f);
        // Parenting the box to the hand with zero local position makes it follow the hand during
        // the throw animation.
        caja.transform.parent = manoIzqT.transform;
        caja.transform.localPosition = new Vector3(0, 0, 0);
        animation.Play("BITLanza");
        yield return new WaitForSeconds(0.3f);
        // The box is detached before aiming, so LookAt and the force act in world space rather
        // than following the hand.
        caja.transform.parent = null;
        var dist= Vector3.Distance(playerT.position, caja.transform.position);
        caja.transform.LookAt(playerT);
        caja.rigidbody.isKinematic = false;
        // Force grows with distance along the box's local forward, which LookAt has pointed at the
        // player. For example, at 10 units it is 150, and at 20 units it is 300.
        caja.rigidbody.AddRelativeForce(Vector3.forward * 15 * dist);
        caja.rigidbody.AddTorque(100, 100, 100);
        yield return new WaitForSeconds(0.7f);
        animation.Play("BITGoIdle");
        // Cleared before the 6 second wait, so Update resumes turning toward the player while the
        // box is still flying.
        attacking= false ;
        yield return new WaitForSeconds(6);
        // Making the box kinematic again stops the physics before it is snapped back to its saved
        // pose.
        caja.rigidbody.isKinematic = true;
        caja.transform.position = origenCajaP;
        caja.transform.eulerAngles = origenCajaR;
        caja.transform.parent = origenCajaParent;
    }
    
    /// <summary>
    /// Same sequence as AtacaBIT, but it throws the barrel from the lower left hand with a 0.2
    /// second throw window. That also totals 7.8 seconds.
    /// </summary>
    public virtual IEnumerator  AtacaBIB ()
    {
        playAudio(5, false);
        animation.Play("BIBRecoge");
        barril.SendMessage("SetSolid");
        barril.SendMessage("NoGravity");
        yield return new WaitForSeconds(0.8f);
        barril.transform.parent = manoIzqB.transform;
        barril.transform.localPosition = new Vector3(0, 0, 0);
        animation.Play("BIBLanza");
        yield return new WaitForSeconds(0.2f);
        // Before detaching, the barrel is moved 6 units along the hand's local up axis, so the
        // throw starts from that offset rather than from the hand itself.
        barril.transform.localPosition = new Vector3(0, 6, 0);
        barril.transform.parent = null;
        var dist= Vector3.Distance(playerT.position, barril.transform.position);
        barril.transform.LookAt(playerT);
        barril.rigidbody.isKinematic = false;
        barril.rigidbody.AddRelativeForce(Vector3.forward * 15 * dist);
        barril.rigidbody.AddTorque(100, 100, 100);
        yield return new WaitForSeconds(0.8f);
        animation.Play("BIBGoIdle");
        attacking= false ;
        yield return new WaitForSeconds(6);
        barril.rigidbody.isKinematic = true;
        barril.transform.position = origenBarrilP;
        barril.transform.eulerAngles = origenBarrilR;
        barril.transform.parent = origenBarrilParent;
    }
    
    /// <summary>
    /// Mirror of AtacaBIT using the upper right hand and the BDT clips.
    /// </summary>
    public virtual IEnumerator  AtacaBDT ()
    {
        playAudio(5, false);
        animation.Play("BDTRecoge");
        caja.SendMessage("SetSolid");
        caja.SendMessage("NoGravity");
        yield return new WaitForSeconds(0.8f);
        caja.transform.parent = manoDchT.transform;
        caja.transform.localPosition = new Vector3(0, 0, 0);
        animation.Play("BDTLanza");
        yield return new WaitForSeconds(0.3f);
        caja.transform.parent = null;
        var dist= Vector3.Distance(playerT.position, caja.transform.position);
        caja.transform.LookAt(playerT);
        caja.rigidbody.isKinematic = false;
        caja.rigidbody.AddRelativeForce(Vector3.forward * 15 * dist);
        caja.rigidbody.AddTorque(100, 100, 100);
        yield return new WaitForSeconds(0.7f);
        animation.Play("BDTGoIdle");
        attacking= false ;
        yield return new WaitForSeconds(6);
        caja.rigidbody.isKinematic = true;
        caja.transform.position = origenCajaP;
        caja.transform.eulerAngles = origenCajaR;
        caja.transform.parent = origenCajaParent;
    }
    
    /// <summary>
    /// Mirror of AtacaBIB using the lower right hand and the BDB clips.
    /// </summary>
    public virtual IEnumerator  AtacaBDB ()
    {
        playAudio(5, false);
        animation.Play("BDBRecoge");
        barril.SendMessage("SetSolid");
        barril.SendMessage("NoGravity");
        yield return new WaitForSeconds(0.8f);
        barril.transform.parent = manoDchB.transform;
        barril.transform.localPosition = new Vector3(0, 0, 0);
        animation.Play("BDBLanza");
        yield return new WaitForSeconds(0.2f);
        barril.transform.localPosition = new Vector3(0, 6, 0);
        barril.transform.parent = null;
        var dist= Vector3.Distance(playerT.position, barril.transform.position);
        barril.transform.LookAt(playerT);
        barril.rigidbody.isKinematic = false;
        barril.rigidbody.AddRelativeForce(Vector3.forward * 15 * dist);
        barril.rigidbody.AddTorque(100, 100, 100);
        yield return new WaitForSeconds(0.8f);
        animation.Play("BDBGoIdle");
        attacking= false ;
        yield return new WaitForSeconds(6);
        barril.rigidbody.isKinematic = true;
        barril.transform.position = origenBarrilP;
        barril.transform.eulerAngles = origenBarrilR;
        barril.transform.parent = origenBarrilParent;
    }
    
    /// <summary>
    /// Flame attack. The emitters start 1.3 seconds in, and the collider on the emitters' parent is
    /// enabled 0.5 seconds later so damage lags the visible flame. Both end together after 2 more
    /// seconds.
    /// </summary>
    public virtual IEnumerator  ataqueFuego ()
    {
        animation.Play("FlameTower");
        yield return new WaitForSeconds(1.3f);
        playAudio(1, true);
        fire1.emit = fire2.emit = true;
        yield return new WaitForSeconds(0.5f);
        fire1.gameObject.transform.parent.gameObject.collider.enabled = true;
        yield return new WaitForSeconds(2);
        // The chained assignment sets both emitters and the parent's collider to false in one
        // statement.
        fire1.emit = fire2.emit = fire1.gameObject.transform.parent.gameObject.collider.enabled = false;
        attacking= false ;
        audio.Stop();
    }
    
    /// <summary>
    /// Laser attack. It shares the FlameTower animation and timing, and the beam object is active
    /// for 2.5 seconds.
    /// </summary>
    public virtual IEnumerator  ataqueRayo ()
    {
        animation.Play("FlameTower");
        yield return new WaitForSeconds(1.3f);
        playAudio(0, true);
        rayoLaser.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        rayoLaser.SetActive(false);
        attacking= false ;
        audio.Stop();
    }
    
    /// <summary>
    /// Electric beam. The looping shake clip runs with the beam for 5 seconds until FinRayo
    /// replaces it.
    /// </summary>
    public virtual IEnumerator  ataqueRayoElectrico ()
    {
        animation.Play("PreRayo");
        yield return new WaitForSeconds(0.8f);
        animation.Play("Tiembla");
        playAudio(4, true);
        rayoElectrico.SetActive(true);
        yield return new WaitForSeconds(5);
        rayoElectrico.SetActive(false);
        animation.Play("FinRayo");
        attacking= false ;
        audio.Stop();
    }
    
    /// <summary>
    /// First scripted stage. It blocks attacks, moves the pool to phase 1 and tweens the camera
    /// over 1 second. It then drops both containers with gravity and a push, and enables this
    /// collider so OnCollisionEnter can count the two container hits.
    /// </summary>
    public virtual IEnumerator  mataBrazos ()
    {
        striking= true ;
        playerS.setKilling(true);
        // This stores the camera's own Transform, so the later tween back reads the camera's
        // current position at that moment.
        camPosDefault = Camera.main.transform;
        Camera.main.SendMessage("switchCam");
        estado = 1;
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosMata1.position.x, "y", camPosMata1.position.y, "z", camPosMata1.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosMata1.eulerAngles.x, "y", camPosMata1.eulerAngles.y, "z", camPosMata1.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        yield return new WaitForSeconds(1);
        animation.Play("MiraCajas");
        contenedor1.rigidbody.useGravity = true;
        contenedor2.rigidbody.useGravity = true;
        yield return new WaitForSeconds(0.2f);
        gameObject.collider.enabled = true;
        // Opposite x signs push the two containers in opposite directions. The second one starts 1
        // second later with the larger push.
        contenedor1.rigidbody.AddForce(-1500, -450, 0);
        yield return new WaitForSeconds(1);
        contenedor2.rigidbody.AddForce(2500, -450, 0);
        yield return new WaitForSeconds(5);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.position.x, "y", camPosDefault.position.y, "z", camPosDefault.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.eulerAngles.x, "y", camPosDefault.eulerAngles.y, "z", camPosDefault.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        explosion1.SetActive(false);
        yield return new WaitForSeconds(1);
        Camera.main.SendMessage("switchCam");
        striking= false ;
        // Sets the next collision stage to the beam hit, and attacks are picked every 12 seconds
        // from now on.
        golpe = 2;
        playerS.setKilling(false);
        updateFrecuency(12);
    }
    
    /// <summary>
    /// The NB variants repeat the attacks above with their own clips and a shorter 0.8 second lead
    /// before firing.
    /// </summary>
    public virtual IEnumerator  ataqueFuegoNB ()
    {
        animation.Play("FlameTowerNB");
        yield return new WaitForSeconds(0.8f);
        playAudio(1, true);
        fire1.emit = fire2.emit = true;
        yield return new WaitForSeconds(0.5f);
        fire1.gameObject.transform.parent.gameObject.collider.enabled = true;
        yield return new WaitForSeconds(2);
        fire1.emit = fire2.emit = fire1.gameObject.transform.parent.gameObject.collider.enabled = false;
        attacking= false ;
        audio.Stop();
    }
    
    public virtual IEnumerator  ataqueRayoNB ()
    {
        animation.Play("FlameTowerNB");
        yield return new WaitForSeconds(0.8f);
        playAudio(0, true);
        rayoLaser.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        rayoLaser.SetActive(false);
        attacking= false ;
        audio.Stop();
    }
    
    /// <summary>
    /// Unlike ataqueRayoElectrico, this one uses a 0.3 second lead and plays sound 4 without
    /// looping.
    /// </summary>
    public virtual IEnumerator  ataqueRayoElectricoNB ()
    {
        animation.Play("PreRayoNB");
        yield return new WaitForSeconds(0.3f);
        animation.Play("TiemblaNB");
        playAudio(4, false);
        rayoElectrico.SetActive(true);
        yield return new WaitForSeconds(5);
        rayoElectrico.SetActive(false);
        animation.Play("FinRayoNB");
        attacking= false ;
        audio.Stop();
    }
    
    /// <summary>
    /// Welding sequence. Phase 2 limits attacks to draws 9 and 10. Both welds play with sparks and
    /// sound, leaving Soldadura1, Soldadura2 and both smoke emitters on. It is about 8.9 seconds of
    /// waits before control returns.
    /// </summary>
    public virtual IEnumerator  SueldaCanon ()
    {
        playerS.setKilling(true);
        camPosDefault = Camera.main.transform;
        Camera.main.SendMessage("switchCam");
        striking= true ;
        estado = 2;
        ManoSoldador.SetActive(true);
        ChispasSoldador.SetActive(false);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosMata2.position.x, "y", camPosMata2.position.y, "z", camPosMata2.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosMata2.eulerAngles.x, "y", camPosMata2.eulerAngles.y, "z", camPosMata2.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        yield return new WaitForSeconds(1);
        playAudio(5, false);
        ManoSoldador.animation.Play("Iniciar");
        yield return new WaitForSeconds(2.2f);
        playAudio(7, true);
        ManoSoldador.animation.Play("Suelda1");
        ChispasSoldador.SetActive(true);
        HumoSoldador1.emit = true;
        yield return new WaitForSeconds(1.5f);
        audio.Stop();
        Soldadura1.SetActive(true);
        ChispasSoldador.SetActive(false);
        ManoSoldador.animation.Play("Cambia");
        yield return new WaitForSeconds(0.7f);
        playAudio(7, true);
        ManoSoldador.animation.Play("Suelda2");
        ChispasSoldador.SetActive(true);
        HumoSoldador2.emit = true;
        yield return new WaitForSeconds(1.5f);
        Soldadura2.SetActive(true);
        audio.Stop();
        playAudio(5, false);
        ManoSoldador.animation.Play("Fin");
        ChispasSoldador.SetActive(false);
        yield return new WaitForSeconds(1);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.position.x, "y", camPosDefault.position.y, "z", camPosDefault.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.eulerAngles.x, "y", camPosDefault.eulerAngles.y, "z", camPosDefault.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        yield return new WaitForSeconds(1);
        Camera.main.SendMessage("switchCam");
        striking= false ;
        playerS.setKilling(false);
    }
    
    /// <summary>
    /// Starts the beam stage. It sets golpe to 2 and re-enables this collider with a 3.25 radius
    /// sphere, so the next collision starts finPegaViga. It does not hand control back; finPegaViga
    /// does that.
    /// </summary>
    public virtual IEnumerator  pegaConViga ()
    {
        striking= true ;
        playerS.setKilling(true);
        camPosDefault = Camera.main.transform;
        Camera.main.SendMessage("switchCam");
        estado = 3;
        golpe = 2;
        grupoViga.SetActive(true);
        gameObject.collider.enabled = true;
        var spheraCollider= ((SphereCollider)(gameObject.GetComponent("SphereCollider")));
        spheraCollider.radius = 3.25f;
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosMata3.position.x, "y", camPosMata3.position.y, "z", camPosMata3.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosMata3.eulerAngles.x, "y", camPosMata3.eulerAngles.y, "z", camPosMata3.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
    }
    
    /// <summary>
    /// Runs when the beam hit lands. Disabling the collider here stops further collisions from
    /// restarting this coroutine. After 3 seconds the camera returns, attacks resume and are picked
    /// every 15 seconds.
    /// </summary>
    public virtual IEnumerator  finPegaViga ()
    {
        gameObject.animation.Play("Tambalea");
        gameObject.renderer.material.mainTexture = ojoRoto;
        gameObject.collider.enabled = false;
        explosion2.SetActive(true);
        yield return new WaitForSeconds(2);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.position.x, "y", camPosDefault.position.y, "z", camPosDefault.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosDefault.eulerAngles.x, "y", camPosDefault.eulerAngles.y, "z", camPosDefault.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        yield return new WaitForSeconds(1);
        Camera.main.SendMessage("switchCam");
        striking= false ;
        playerS.setKilling(false);
        updateFrecuency(15);
    }
    
    /// <summary>
    /// Last stage. It sets phase 4 and golpe 3, tilts the barrel platform to -10 degrees on z and
    /// enables the capsule collider so barrel hits can be counted. striking stays true, so no
    /// random attacks run from here on.
    /// </summary>
    public virtual IEnumerator  tiraBarriles ()
    {
        striking= true ;
        playerS.setKilling(true);
        camPosDefault = Camera.main.transform;
        Camera.main.SendMessage("switchCam");
        estado = 4;
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosMata4.position.x, "y", camPosMata4.position.y, "z", camPosMata4.position.z, "time", 1, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosMata4.eulerAngles.x, "y", camPosMata4.eulerAngles.y, "z", camPosMata4.eulerAngles.z, "time", 1, "easetype", "easeInOutSine"));
        yield return new WaitForSeconds(1);
        golpe = 3;
        platBarriles.SetActive(true);
        var angulos= platBarriles.transform.eulerAngles;
        angulos.z = -10;
        platBarriles.transform.eulerAngles = angulos;
        var capsuleCollider= ((CapsuleCollider)(gameObject.GetComponent("CapsuleCollider")));
        capsuleCollider.enabled = true;
        yield return new WaitForSeconds(1);
        playAudio(2, false);
    }
    
    /// <summary>
    /// Ending. The camera tweens to camPosFin over 5 seconds, and each tracaFinal object turns on
    /// 0.5 seconds apart. The bot then moves after a 1 second delay, and cambiaNivel is sent to the
    /// camera. For example, with 4 objects the message comes 0.5 + 2 + 1 + 6 = 9.5 seconds after
    /// the call.
    /// </summary>
    public virtual IEnumerator  finTiraBarriles ()
    {
        yield return new WaitForSeconds(0.5f);
        playAudio(3, true);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", camPosFin.position.x, "y", camPosFin.position.y, "z", camPosFin.position.z, "time", 5, "easetype", "easeInOutSine"));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", camPosFin.eulerAngles.x, "y", camPosFin.eulerAngles.y, "z", camPosFin.eulerAngles.z, "time", 5, "easetype", "easeInOutSine"));
        campanaGrupo.SetActive(false);
        explosion3.SetActive(true);
        for ( var i= 0 ; i < tracaFinal.Length ;   i ++  )
        {
            yield return new WaitForSeconds(0.5f);
            tracaFinal[i].SetActive(true);
        }
        yield return new WaitForSeconds(1);
        // The move starts after 1 second and lasts 5, so it finishes just as the 6 second wait
        // below ends.
        iTween.MoveTo(gameObject, iTween.Hash("x", botPosFin.position.x, "y", botPosFin.position.y, "z", botPosFin.position.z, "time", 5, "delay", 1, "easetype", "easeInSine"));
        iTween.RotateTo(gameObject, iTween.Hash("x", botPosFin.eulerAngles.x, "y", botPosFin.eulerAngles.y, "z", botPosFin.eulerAngles.z, "time", 5, "easetype", "easeInSine"));
        print("FINNNNNNNNNNNNNNNN");
        yield return new WaitForSeconds(6);
        Camera.main.SendMessage("cambiaNivel");
    }
    
    /// <summary>
    /// Restores the boss to a saved stage. The checks are cumulative, so i = 3 runs all three
    /// blocks and the last updateFrecuency call (15 seconds) wins. Values below 1 change nothing.
    /// </summary>
    public virtual void  updateBotAfterLoad ( int i  )
    {
        if ( i >= 1 )
        {
            animation.Play("idleNB");
            chispas1.emit = true;
            explosion1.SetActive(true);
            contenedor1.SetActive(false);
            contenedor2.SetActive(false);
            estado = 1;
            golpe = 2;
            updateFrecuency(12);
        }
        if ( i >= 2 )
        {
            estado = 2;
            HumoSoldador1.emit = true;
            HumoSoldador2.emit = true;
            Soldadura1.SetActive(true);
            Soldadura2.SetActive(true);
        }
        if ( i >= 3 )
        {
            gameObject.renderer.material.mainTexture = ojoRoto;
            estado = 3;
            golpe = 3;
            updateFrecuency(15);
            explosion2.SetActive(true);
        }
    }
    
    /// <summary>
    /// Any collision on the enabled collider counts, whatever hit it.
    /// </summary>
    public virtual void  OnCollisionEnter ( Collision c  )
    {
        // The first hit kills the left arm and raises contenedor1's mass to 100.
        if ( golpe == 0 )
        {
            playAudio(6, false);
            contenedor1.rigidbody.mass = 100;
            animation.CrossFade("MataBrazoI", 0.2f);
            golpe = 1;
        }
          else if ( golpe == 1 )
        {
            playAudio(6, false);
            contenedor2.rigidbody.mass = 100;
            animation.CrossFade("MataBrazoD", 0.2f);
            chispas1.emit = true;
            explosion1.SetActive(true);
            gameObject.collider.enabled = false;
        }
          else if ( golpe == 2 )
        {
            playAudio(6, false);
            StartCoroutine(finPegaViga());
        }
          else if ( golpe >= 3 && golpe < 8 ) golpe += 1;
          else if ( golpe == 8 )
        {
            // Setting 9 first means any later collision falls through every branch, so
            // finTiraBarriles starts only once.
            golpe = 9;
            StartCoroutine(finTiraBarriles());
        }
    }
    
    public virtual void  Main () {}
}
