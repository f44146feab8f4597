/*
 * Shows the player's health on a slider and, while health is below 70, turns on a warning
 * animation and shadow on the life icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthWidget : MonoBehaviour
{
    GameObject player;
    public Slider hp_bar;
    private float _health = 0;
    public Image shadow;
    public GameObject Live_icon;
    Animator animator;


    // Use this for initialization
    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player");
        shadow.enabled = false;
        animator = Live_icon.GetComponent<Animator>();


    }

    private void GetHP(float health)
    {
        _health = health;
    }

    void GoAnimation()
    {
        shadow.enabled = true;
        animator.enabled = true;
    }

    void TurnOffAnimation()
    {
        shadow.enabled = false;
        animator.enabled = false;
        RectTransform rect = Live_icon.GetComponent<RectTransform>();
        // Turning the animator off can leave the icon at a mid-animation scale, so the scale is
        // put back to one.
        rect.localScale = Vector3.one;
    }

    // Update is called once per frame
    void Update()
    {
        // Health on a 0 to 100 scale maps to slider values 0 to 1; for example 65 gives 0.65, and
        // because 65 is below 70 the warning also starts.
        hp_bar.value = (_health / 100f);

        if (_health < 70f)
        {
            GoAnimation();
        }
        else
        {
            TurnOffAnimation();
        }

    }
}
