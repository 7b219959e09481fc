/*
 * Makes the player plummet straight down at plummetSpeed when the ground-pound key is pressed in
 * the air, faster than PlayerController's falling state reaches, and stomp for stompTime once he
 * lands. StompAttack hurts what it touches while either lasts.
 */
using UnityEngine;

public class GroundPound : MonoBehaviour
{
    [SerializeField] private float plummetSpeed = 30f;
    [SerializeField] private float stompTime = 0.3f;

    public bool isPlummetting = false;
    public bool isStomping = false;

    private Rigidbody2D rb;
    private PlayerController playerController;
    private float stompTimer;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        playerController = GetComponent<PlayerController>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow) && !isPlummetting && !playerController.playerIsGrounded())
        {
            isPlummetting = true;
        }

        if (isStomping)
        {
            stompTimer -= Time.deltaTime;
            if (stompTimer <= 0)
            {
                isStomping = false;
            }
        }
    }

    private void FixedUpdate()
    {
        if (isPlummetting)
        {
            if (playerController.playerIsGrounded())
            {
                isPlummetting = false;
                isStomping = true;
                stompTimer = stompTime;
            }
            else
            {
                rb.velocity = new Vector2(0f, -plummetSpeed);
            }
        }
    }
}
