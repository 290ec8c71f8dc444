/*
 * Hedge that a cut shrinks and fades, hides, then regrows after a delay. CutHaie shrinks it over
 * cuttingDuration seconds, CheckBeforeRespawn waits respawnTime and then for as long as a player
 * stands in its trigger, and RespawnHaie scales and fades it back before making it solid again.
 * isCut stays true for the whole cycle, so repeated cut requests are ignored until regrowth ends.
 */
using System.Collections;
using UnityEngine;

public class Haie : MonoBehaviour
{
    public float respawnTime = 5f;
    public float respawnScale = 0.5f;
    public float cuttingDuration = 1f;
    public float respawnSpeed = 1f;

    private Renderer haieRenderer;
    private Collider haieCollider;
    public bool isCut = false;
    private bool isPlayerOnHaie = false;
    private Color originalColor;

    private void Start()
    {
        haieRenderer = GetComponent<Renderer>();
        haieCollider = GetComponent<Collider>();
    }

    public IEnumerator CutHaie()
    {
        if (isCut) yield break;

        isCut = true;

        // The collider is a trigger while cut, so players can walk through and isPlayerOnHaie still
        // comes from trigger events on this object.
        haieCollider.isTrigger = true;

        float timer = 0f;
        Vector3 originalScale = transform.localScale;
        originalColor = haieRenderer.material.color;
        Color transparentColor = new Color(originalColor.r, originalColor.g, originalColor.b, 0.5f);

        while (timer < 1f)
        {
            // Dividing by cuttingDuration makes the shrink last that many seconds; Lerp clamps
            // timer past 1, so the last frame lands exactly on the reduced scale.
            timer += Time.deltaTime / cuttingDuration;
            transform.localScale = Vector3.Lerp(originalScale, originalScale * respawnScale, timer);
            haieRenderer.material.color = Color.Lerp(originalColor, transparentColor, timer);
            yield return null;
        }

        haieRenderer.enabled = false;

        StartCoroutine(CheckBeforeRespawn());
    }

    private IEnumerator CheckBeforeRespawn()
    {
        yield return new WaitForSeconds(respawnTime);

        // Polled every frame, so regrowth starts on the first frame after the player leaves the
        // trigger.
        while (isPlayerOnHaie)
        {
            yield return null;
        }

        StartCoroutine(RespawnHaie());
    }

    private IEnumerator RespawnHaie()
    {
        float timer = 0f;
        // Undoes the cut's shrink: with an original scale of 2 and respawnScale 0.5 the hedge sits
        // at 1 here, and 1 / 0.5 gives back 2.
        Vector3 originalScale = transform.localScale / respawnScale;
        transform.localScale = originalScale * respawnScale;
        haieRenderer.enabled = true;

        Color transparentColor = new Color(originalColor.r, originalColor.g, originalColor.b, 0.5f);
        haieRenderer.material.color = transparentColor;

        // Regrowth with smooth scaling and transparency
        while (timer < 1f)
        {
            // Multiplying by respawnSpeed makes regrowth take 1 / respawnSpeed seconds, e.g. 0.5
            // seconds at speed 2.
            timer += Time.deltaTime * respawnSpeed;
            transform.localScale = Vector3.Lerp(originalScale * respawnScale, originalScale, timer);
            haieRenderer.material.color = Color.Lerp(transparentColor, originalColor, timer);
            yield return null;
        }

        haieCollider.isTrigger = false;
        isCut = false;
    }

    /// <summary>
    /// Reported while the hedge is cut, when its collider is a trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<IPlayer>() != null)
        {
            isPlayerOnHaie = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<IPlayer>() != null)
        {
            isPlayerOnHaie = false;
        }
    }
}
