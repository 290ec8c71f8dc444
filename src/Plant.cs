/*
 * Grows the object's scale from its start size to that size plus scaleIncrease, disabling
 * sphereCollider when growth begins; IsGrowing is true only while the grow coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class Plant : MonoBehaviour
{
    [SerializeField] private Vector3 scaleIncrease = new Vector3(1f, 1f, 1f);
    [SerializeField] private SphereCollider sphereCollider;
    public bool IsGrowing { get; private set; } = false;
    private Vector3 initialScale;
    private Vector3 targetScale;

    private void Start()
    {
        initialScale = transform.localScale;
        targetScale = initialScale + scaleIncrease;
    }

    public void StartGrowing(float speed)
    {
        if(!IsGrowing)
        {
            IsGrowing = true;
            sphereCollider.enabled = false;
            StartCoroutine(GrowPlant(speed));
        }
    }

    private IEnumerator GrowPlant(float speed)
    {
        while (Vector3.Distance(transform.localScale, targetScale) > 0.01f)
        {
            // Closes a fixed fraction of the remaining gap each frame: at speed 2 and 0.02 s
            // frames, 4%, so growth slows near the target until the 0.01 cutoff.
            transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);
            yield return null;
        }

        // Ensure exact scale at the end
        transform.localScale = targetScale;
        IsGrowing = false;
    }
}
