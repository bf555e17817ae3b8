/*
 * Mail pickups fly off in a random direction when spawned and count themselves when the Player
 * touches them. The count is static and shared by every instance. GotCollected tells listeners
 * whenever the count goes up or is cashed in.
 */
using UnityEngine;
using System;

public class MailController : MonoBehaviour 
{
    [SerializeField]
    AudioClip collectSound;

    Rigidbody2D rb2D;

    static int mailCount;

    static readonly int mailScore = 200;

    public static event Action GotCollected;

    public static int MailCount
    {
        get { return mailCount; }
    }

    public static void IncreaseMailCountByOne()
    {
        mailCount++;
        if (GotCollected != null)
            GotCollected();
    }

    public static void ResetMailCount()
    {
        mailCount = 0;
    }

    public static int GetAndResetMailScore ()
    {
        // Each mail is worth 200, so three collected mails return 600 and the count drops to 0.
        int temp = mailCount * mailScore;
        ResetMailCount();

        if (GotCollected != null)
            GotCollected();

        return temp;
    }

    void Awake ()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    void Start ()
    {
        Vector2 dir = new Vector2(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f));
        // Each axis gets an impulse between -30 and 30.
        rb2D.AddForce(dir * 10, ForceMode2D.Impulse);

        GetComponent<Animator>().SetTrigger("mailstart");
    }

    void OnCollisionEnter2D (Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            IncreaseMailCountByOne();

            // PlayClipAtPoint plays on its own temporary object, so the sound continues after this
            // one is destroyed.
            AudioSource.PlayClipAtPoint(collectSound, transform.position);
            Destroy(gameObject);
        }
    }
}
