/*
 * Makes this object trail the Player-tagged object, easing toward the offset from the player that
 * it had at Start.
 */
using UnityEngine;

public class RainFollow : MonoBehaviour
{
    private GameObject player;
    private Vector3 offset;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");

    }
    private void Start()
    {
        offset = transform.position - player.transform.position;
    }

    private void LateUpdate()
    {
        // A factor of deltaTime times 0.5 closes only about 0.8% of the gap per frame at 60 fps.
        transform.position = Vector3.Lerp(transform.position, player.transform.position + offset, Time.deltaTime * 0.5f);
    }
}
