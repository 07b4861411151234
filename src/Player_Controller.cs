using UnityEngine;

/// <summary>
/// Moves the player by the movement axes. val is how hard the player moves: 0 standing, 1 running.
/// </summary>
public class Player_Controller : MonoBehaviour
{
    public float val;
    public float Speed = 4.0f;

    void Update()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        val = Mathf.Clamp01(dir.magnitude);
        if (val > 0)
        {
            transform.rotation = Quaternion.LookRotation(dir);
            transform.position += dir.normalized * val * Speed * Time.deltaTime;
        }
    }
}
