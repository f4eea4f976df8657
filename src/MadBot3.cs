/*
 * Walks the object back and forth along x from its start position, turning smoothly at each end,
 * falling under gravity and held at z = 0. After duracionFuego seconds of fire, or duracionPausa
 * seconds without, LateUpdate starts a repeating call that swings both arms one degree per step
 * and switches both emitters and fuegoActivado. The fin methods snap the arms to their end pose,
 * stop the repetition and restart the timer.
 */
using UnityEngine;

public class MadBot3:MonoBehaviour
{

public float range=1f; 
public float speed=0.1f; 
public bool goLeft = true;
public ParticleEmitter fire1; 
public ParticleEmitter fire2;
public GameObject brazoIzq;
public GameObject brazoDch;

public float duracionFuego = 2;
public float duracionPausa = 2;
 
private Vector3 moveDirection = Vector3.zero;
private Vector3 targetDirection = Vector3.zero;
private Vector3 originalDirection = Vector3.zero;
private CollisionFlags collisionFlags;
private float gravity = 20.0f;

private float verticalSpeed = 0.0f;
/// <summary>
/// Start x position, one bound of the patrol.
/// </summary>
private float origen;

private float rotateSpeed = 500;

private bool fuegoActivado = true;
private float tiempoFuego;

/// <summary>
/// True while a repeating arm step runs, so LateUpdate never starts a second one.
/// </summary>
private bool animando	= false;
private ThirdPersonController controller; 
private Transform brazoIzqT;
private Transform brazoDchT;


public void Awake () {

	moveDirection = transform.TransformDirection (Vector3.forward);
	targetDirection = transform.TransformDirection (Vector3.forward);
	originalDirection = transform.TransformDirection (Vector3.forward);
}

public void Start(){

	controller = (ThirdPersonController)GameObject.Find("player").GetComponent("ThirdPersonController");
	origen = transform.position.x;
	brazoIzqT = brazoIzq.transform;
	brazoDchT = brazoDch.transform;
}


public void LateUpdate ()
{
	ApplyGravity ();

	//movimiento normal
	var movement = moveDirection * speed + new Vector3 (0, verticalSpeed, 0);
 	movement *= Time.deltaTime;
	// This local hides the ThirdPersonController field inside LateUpdate only.
	CharacterController controller = (CharacterController)GetComponent (typeof(CharacterController));
	collisionFlags = controller.Move (movement);
	// Example with origen 0, range 1 and a +x original heading: it turns at x >= 1 if goLeft is
	// false, or at x <= 0 if goLeft is true. Toggling goLeft after each flip stops the same bound
	// firing again on later frames.
	if(originalDirection.x >= 0)
	{
		if(transform.position.x >= origen + range && !goLeft)
		{
			flip();
			goLeft = true;
		}
		else if(transform.position.x <= origen && goLeft)
		{
			flip();
			goLeft = false;
		}
	}
	else
	{
		if(transform.position.x <= origen - range && goLeft)
		{
			flip();
			goLeft = false;
		}
		else if(transform.position.x >= origen && !goLeft)
		{
			flip();
			goLeft = true;
		}
		
	}

	//ROTACIÓN SUAVE
	moveDirection = Vector3.RotateTowards (moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
	// The 1000 magnitude limit lets the length change freely, so normalizing restores a unit
	// heading.
	moveDirection = moveDirection.normalized;
	transform.rotation = Quaternion.LookRotation(moveDirection);

	Vector3 position = transform.position;
	// Keeps the bot on the z = 0 plane.
	position.z = 0;
	transform.position = position;
	
	//animación fuego
	if(fuegoActivado){
		// tiempoFuego is set only by the fin methods, so each wait counts from the end of the last
		// arm swing.
		if (Time.time-tiempoFuego > duracionFuego && !animando) 
		{
			animando = true;
			// First step after 0.1 s, then one every 0.03 s.
			InvokeRepeating("desactivaFuego",0.1f, 0.03f);
		}
	}else if (Time.time-tiempoFuego > duracionPausa && !animando) 
		{
			animando = true;
			InvokeRepeating("activaFuego",0.1f, 0.03f);
		}

}


public void flip() {
	
	// Reverses the current heading; LateUpdate turns toward it over several frames.
	targetDirection = moveDirection * -1;
}

public void ApplyGravity() {
	
	if (IsGrounded())
		verticalSpeed = 0;
	else
		verticalSpeed -= gravity * Time.deltaTime;
}


public bool IsGrounded() {
	// ApplyGravity runs before Move, so this reads the previous frame's flags.
	return (collisionFlags & CollisionFlags.Below) != 0;
}

public void activaFuego() {
	animando = true;
	//variación de brazos
	if(Mathf.Ceil(brazoIzqT.localEulerAngles.x) < 360 )
		brazoIzqT.Rotate(-1,0, 0);
	
	if(Mathf.Ceil(brazoDchT.localEulerAngles.x) > 0 )
		brazoDchT.Rotate(-1,0, 0);

	// The swing ends when the right arm reaches 0 or wraps into the 90 to 360 range.
	if( brazoDchT.localEulerAngles.x <= 0 || ( brazoDchT.localEulerAngles.x < 360 && brazoDchT.localEulerAngles.x > 90 ) )
		finActiva();

	
	
	//variación del fuego
	if(!fire1.emit)
	{
		// Flames return partway through the swing, once the right arm drops below 45 degrees.
		if(brazoDchT.eulerAngles.x < 45)
		{
			fire1.emit = true;
			fire2.emit = true;
			fuegoActivado = true;
		}
		
	}
}

public void desactivaFuego() {
	animando = true;
	//variación de brazos
	if(Mathf.Ceil(brazoIzqT.localEulerAngles.x) > 270 || Mathf.Ceil(brazoIzqT.localEulerAngles.x) == 0 )
		brazoIzqT.Rotate(1, 0, 0);
		
	if(Mathf.Ceil(brazoDchT.localEulerAngles.x) < 90 || Mathf.Ceil(brazoDchT.localEulerAngles.x) == 0 )
		brazoDchT.Rotate(1 ,0, 0);

	if(brazoDchT.eulerAngles.x >= 90)
		finDesactiva();

	
	//variación del fuego
	if(fire1.emit)
	{
		if(brazoIzqT.eulerAngles.x < 315)
		{
			fire1.emit = false;
			fire2.emit = false;
			fuegoActivado = false;
		}
		
	}


}

public void finActiva() {
	// Cancels every pending Invoke on this behaviour, which stops the repeating step.
	CancelInvoke();
	Vector3 anguloIzq = brazoIzqT.eulerAngles;
	anguloIzq.x = 0 ;
	brazoIzqT.eulerAngles = anguloIzq;
	Vector3 anguloDch = brazoDchT.eulerAngles;
	anguloDch.x = 0 ;
	brazoDchT.eulerAngles = anguloDch;
	tiempoFuego = Time.time;
	animando = false;
}

public void finDesactiva() {
	CancelInvoke();
	Vector3 anguloIzq = brazoIzqT.eulerAngles;
	// Fire-off pose: left arm at 270, right at 90.
	anguloIzq.x = 270 ;
	brazoIzqT.eulerAngles = anguloIzq;
	Vector3 anguloDch = brazoDchT.eulerAngles;
	anguloDch.x = 90 ;
	brazoDchT.eulerAngles = anguloDch;
	tiempoFuego = Time.time;
	animando = false;
}


public void OnTriggerEnter(Collider other) {
	// Called on first contact with layer 14, while the flames are on.
	if(other.gameObject.layer == 14 && fuegoActivado){
		controller.Slam(moveDirection);
	}
 
}

public void OnTriggerStay(Collider other) {
	// Repeats the push on each physics step the contact lasts.
	if(other.gameObject.layer == 14 && fuegoActivado ){
		controller.Slam(moveDirection);
	}
 
}

}
