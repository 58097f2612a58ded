/*
 * Scrolls the Text object upward in local space at Speed units per second. It starts over from
 * StartY on Start and each time it is enabled. With 0.5 and -8, y reaches 0 after 16 seconds and
 * keeps rising while active.
 */
using UnityEngine;

public class TextCrawl : MonoBehaviour
{
    [SerializeField] protected GameObject Text;
    [SerializeField] protected float Speed = 0.5f;
    [SerializeField] protected float StartY = -8f;

    private void Start()
    {
        Reset();
    }

    private void OnEnable()
    {
        Reset();
    }

    private void Update()
    {
        Text.transform.localPosition = new Vector3(Text.transform.localPosition.x, Text.transform.localPosition.y + Speed * Time.deltaTime, Text.transform.localPosition.z);
    }

    public void Reset()
    {
        Text.transform.localPosition = new Vector3(Text.transform.localPosition.x, StartY, Text.transform.localPosition.z);
    }
}
