using UnityEngine;

public class TunelDeSalida : MonoBehaviour
{
    public GameObject puerta;
    public bool isOpen;

    private bool opening;
    void Start()
    {
        if (isOpen)
            activar();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (opening)
        {
            // Turns the door 30 degrees per second around its up axis until its y Euler angle
            // reaches 273.
            puerta.transform.Rotate(Vector3.up * 30* Time.deltaTime);
            if (puerta.transform.eulerAngles.y >= 273)
                setOpen();
        }
    }

    public void setOpen()
    {
        opening = false;
        // With the collider off, the player can pass through the open door.
        puerta.collider.enabled = false;    
    }

    public void activar()
    {
        opening = true;
    }
}
