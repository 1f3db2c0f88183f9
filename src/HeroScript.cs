/*
 * Runs a 2D runner hero. Start records the start point and sets a rightward velocity of 10. While
 * alive, Update measures distance as the x offset from that point and spends the single jump
 * charge on space or a new one-finger touch. OnCollisionEnter2D kills the hero on contact with an
 * object tagged Dangerous, saving distance under the "Score" PlayerPrefs key when it beats the
 * stored value; any other contact refills the charge. Once dead, the next press reloads the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroScript : MonoBehaviour
{
    int jumping;
    
    bool death;
    
    int distance;
    
    Vector2 startPosition;
    
    public virtual void Start ()
    {
        distance = 0;
        death = false;
        startPosition = gameObject.transform.position;
        gameObject.rigidbody2D.velocity = new Vector2(10, 0);
        jumping = 1;
    }
    
    public virtual void Update ()
    {
        if (death)
        {
            gameObject.rigidbody2D.velocity = new Vector2(0, 0);
            if (Input.GetKeyDown("space") || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began))
            {
                Application.LoadLevel("2d runner tipo");
            }
        }
        else
        {
            distance = (int)(gameObject.transform.localPosition.x - startPosition.x);
            if (jumping > 0)
            {
                if (Input.GetKeyDown("space") || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began))
                {
                    jumping--;
                    // Velocity is reset to 10,0 before the upward force, so each jump starts from
                    // the same horizontal speed with no leftover vertical speed.
                    gameObject.rigidbody2D.velocity = new Vector2(10, 0);
                    gameObject.rigidbody2D.AddForce(new Vector2(0, 500));
                }
            }
            Debug.DrawLine(gameObject.transform.position, (gameObject.transform.position + new Vector3(0, -1, 0)), Color.green);
        }
    }
    
    public virtual void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.transform.tag == "Dangerous")
        {
            jumping = 0;
            death = true;
            if (PlayerPrefs.GetInt("Score") < distance)
            {
                PlayerPrefs.SetInt("Score", distance);
            }
        }
        else if (!(death))
        {
            // The refill happens only while alive, so a dead hero touching ground can't get a jump
            // back.
            jumping = 1;
        }
    }
    
    public virtual void OnGUI ()
    {
        GUILayout.Label(distance + " Record: " + PlayerPrefs.GetInt("Score"));
        if (GUILayout.Button("Tocca qui se vuoi morire!!!!"))
        {
            Time.timeScale = 2;
        }
        if (death)
        {
            GUILayout.Label("Che fail");
        }
    }
}
