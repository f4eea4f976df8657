/*
 * Moves its object along local x at speed and shows a sequence of translated messages with a drop
 * shadow. Every tiempoPausa seconds the current message slides up off screen and the next index
 * replaces it. The camera fades out when the index is 11, and level1 is loaded one pause later.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class DemoFin : MonoBehaviour
{
    public float speed = 1.0f;
    public float tiempoPausa = 10.0f;
    public GUISkin skin;
    private Transform myT;
    private float ilY = 70;
    private string lang = "EN";
    private int idM;
    /// <summary>
    /// Message ids passed to Language.getLang and shown in order by idM.
    /// </summary>
    private UnityScript.Lang.Array msg = new UnityScript.Lang.Array(new object[] {32, 33, 35, 36, 37, 38, 39, 40, 41, 42, 44, 43, 45, 41});
    private bool animGui;
    private float tweenTimeStart;
    private float infoTime;

     public virtual void OnGUI()
    {
        showText();
        if(animGui)
        {
            // ilY is the group's top edge. The tween pulls it from 70 toward -150, starting at
            // tweenTimeStart, and the slide ends once ilY passes below -150.
            ilY = sTween.backEaseIn(70, -150, tweenTimeStart, 0.7f);
            if(ilY<-150)
            {
                // Clearing animGui first means refrescaInfo starts only once per slide, even
                // though OnGUI can run several times a frame.
                animGui=false;
                StartCoroutine(refrescaInfo());
            }
        }
    }

     public virtual void setStyle( float s, Color c, TextAnchor t )
    {
        setTextColor(c);
        setTextSize(s);
        setTextAlign(t);
    }

     public virtual void setTextColor( Color c )
    {
        GUI.skin.label.normal.textColor = c;
    }

     public virtual void setTextSize( float s )
    {
        GUI.skin.label.fontSize = (int)s;
    }

     public virtual void setTextAlign( TextAnchor t )
    {
        GUI.skin.label.alignment = t;
    }

     public virtual void showText()
    {
        GUI.skin = skin;
        GUI.BeginGroup(new Rect(0, ilY, Screen.width, 200));
        // The same text is drawn twice: black 5 pixels lower, then yellow on top, so the black
        // copy acts as a shadow. These setters change the assigned skin's label style, and the
        // change persists after the call.
        setStyle(30, Color.black, TextAnchor.MiddleCenter);
        GUI.Label(new Rect(0, 5, Screen.width, 200), Language.getLang(RuntimeServices.UnboxInt32(msg[idM]), lang));
        setTextColor(Color.yellow);
        GUI.Label(new Rect(0, 0, Screen.width, 200), Language.getLang(RuntimeServices.UnboxInt32(msg[idM]), lang));
        GUI.EndGroup();
    }
    
     public virtual void Start()
    {
        infoTime = Time.time;
        myT = gameObject.transform;
        if(Application.systemLanguage.ToString()==("Spanish")) lang = "ES";
        Language.loadData();
    }
    
     public virtual void Update()
    {
        float step = speed * Time.deltaTime;
        myT.Translate(new Vector3(1, 0, 0) * step);
        if((Time.time-infoTime)>=tiempoPausa)
        {
            infoTime = Time.time;
            cambiaInfo();
            // These checks run right after cambiaInfo and before refrescaInfo increments idM. They
            // therefore see the index of the message that is just starting to slide out.
            if(idM==11) FadeCam();
            if(idM==12) reInit();
        }
    }

     public virtual void cambiaInfo()
    {
        tweenTimeStart = Time.time;
        animGui=true;
    }

     public virtual IEnumerator refrescaInfo()
    {
        yield return new WaitForSeconds (0.5f);
        idM++;
        ilY = 70;
    }

     public virtual void FadeCam()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2));
    }

     public virtual void reInit()
    {
        Application.LoadLevel("level1");
    }
}
