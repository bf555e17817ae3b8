/*
 * Turns collected mail into score when the player touches the post box, playing a sound and an
 * animation, and keeps the animator's playerHasMail flag in step with MailController while
 * enabled.
 */
using UnityEngine;

public class PostBoxController : MonoBehaviour
{
    [SerializeField] private AudioSource PostBox;
    private Animator _anim;

    private void Awake()
    {
        _anim = GetComponentInParent<Animator>();
    }

    private void OnEnable()
    {
        MailController.GotCollected += MailControllerOnGotCollected;
    }

    public void OnDisable()
    {
        MailController.GotCollected -= MailControllerOnGotCollected;
    }

    private void MailControllerOnGotCollected()
    {
        _anim.SetBool("playerHasMail", MailController.MailCount > 0);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            var scoreToAdd = MailController.GetAndResetMailScore();
            // A zero score means there is nothing to deliver, so no sound, trigger or score update
            // happens.
            if (scoreToAdd > 0)
            {
                PostBox.Play();
                _anim.SetTrigger("PostBoxEntry");
                _anim.SetBool("playerHasMail", false);
                ScoreController.ScoreUpdate(scoreToAdd);
            }
        }
    }
}
