/*
 * Moves one player character each frame from keys and two pairs of input axes, and drives its
 * Animator's Horizontal, Vertical and Speed parameters. GameController and Reparable turn movement
 * on and off through the public active flag. Reparable uses index to pick this player's slot in a
 * dialog's activations array.
 */
using UnityEngine;

public class Dorel : MonoBehaviour
{
    public int index;

    [SerializeField] private string VerticalAxis1;
    [SerializeField] private string VerticalAxis2;
    [SerializeField] private string HorizontalAxis1;
    [SerializeField] private string HorizontalAxis2;
    [SerializeField] private KeyCode Up;
    [SerializeField] private KeyCode Down;
    [SerializeField] private KeyCode Left;
    [SerializeField] private KeyCode Right;
    [SerializeField] private float Speed;
    [SerializeField] private float DeadCenter = 0.3f;
    public bool active = true;
    private BoxCollider2D _collider;
    public Animator animator;

    private void Update()
    {
        if (_collider == null)
        {
            _collider = GetComponent<BoxCollider2D>();
        }

        if (active)
        {
            UpdateMovement();
        }
        else
        {
            // A player deactivated mid-step stands still, so the walk animation stops too.
            animator.SetFloat("Speed", 0);
        }
    }

    /// <summary>
    /// Speed is set to 0 first, and any direction that fires sets it back to 1, so it is 1 only on
    /// frames with input. The four checks are independent of each other. Pressing left and right
    /// together cancels out in position. The last branch taken decides the facing, so left plus up
    /// ends facing up.
    /// </summary>
    private void UpdateMovement()
    {
        animator.SetFloat("Speed", 0);

        // An axis counts only beyond DeadCenter. With 0.3, a value of -0.2 is ignored and -0.5
        // moves left. Each step is Speed times deltaTime: Speed 4 at 0.02 s per frame moves 0.08
        // units.
        if (Input.GetKey(Left) || Input.GetAxis(HorizontalAxis1) < -DeadCenter || Input.GetAxis(HorizontalAxis2) < -DeadCenter)
        {
            transform.position += Vector3.left * Speed * Time.deltaTime;
            animator.SetFloat("Horizontal", -1);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 1);
        }
        if (Input.GetKey(Right) || Input.GetAxis(HorizontalAxis1) > DeadCenter || Input.GetAxis(HorizontalAxis2) > DeadCenter)
        {
            transform.position += Vector3.right * Speed * Time.deltaTime;
            animator.SetFloat("Horizontal", 1);
            animator.SetFloat("Vertical", 0);
            animator.SetFloat("Speed", 1);
        }
        // The second vertical axis is read with the opposite sign. Up fires when VerticalAxis1 is
        // above DeadCenter or when VerticalAxis2 is below minus DeadCenter.
        if (Input.GetKey(Up) || Input.GetAxis(VerticalAxis1) > DeadCenter || Input.GetAxis(VerticalAxis2) < -DeadCenter)
        {
            transform.position += Vector3.up * Speed * Time.deltaTime;
            animator.SetFloat("Vertical", 1);
            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Speed", 1);
        }
        if (Input.GetKey(Down) || Input.GetAxis(VerticalAxis1) < -DeadCenter || Input.GetAxis(VerticalAxis2) > DeadCenter)
        {
            transform.position += Vector3.down * Speed * Time.deltaTime;
            animator.SetFloat("Vertical", -1);
            animator.SetFloat("Horizontal", 0);
            animator.SetFloat("Speed", 1);
        }
    }
}
