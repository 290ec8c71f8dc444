/*
 * Keeps track of a book page near the player. On Use, it adds the page's data to the BookManager,
 * destroys the page object and flashes a UI alert. Update refreshes the detected page every frame
 * from a sphere overlap limited to the page layer. CollectPage proceeds only when a manager is
 * assigned, the static HaveBook flag is true and a page is detected. The alert element is looked
 * up from the UIDocument on enable and stays hidden until a collection starts the blink coroutine.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

    public class PageCollector : MonoBehaviour
    {
        [SerializeField] BookManager bookManager;
        [SerializeField] private LayerMask bookPageLayer;
        [SerializeField] VisualElement alertLiamBook;
        [SerializeField] UIDocument uiDocument;

        [SerializeField] private float detectionRadius = 5f;
        [SerializeField] private Color detectionZoneColor = new Color(1f, 0.5f, 0f, 0.3f);
        private BookPageCollectable detectedPage;

        private PlayerControls controls;

        private Coroutine alertCoroutine;

        private void Awake()
        {
            

            controls = new PlayerControls();
        }

        private void OnEnable()
        {
            controls.Player.Use.performed += ctx => CollectPage();
            controls.Enable();

            if (uiDocument != null)
            {
                // The serialized alert field is overwritten by a name lookup in the document root,
                // so the element found there is the one the blink uses.
                alertLiamBook = uiDocument.rootVisualElement.Q<VisualElement>("alertLiamBook");
                if (alertLiamBook != null)
                {
                    alertLiamBook.style.display = DisplayStyle.None;
                }
                else
                {
                    Debug.LogError("alertLiamBook introuvable dans l'UIDocument.");
                }
            }
            else
            {
                Debug.LogError("UIDocument n'est pas assigné dans l'inspecteur.");
            }
        }

        private void OnDisable()
        {
            controls.Disable();
        }

        private void Update()
        {
            DetectBookPages();
        }

        private void DetectBookPages()
        {
            // Only colliders on bookPageLayer are returned, and the first one carrying
            // BookPageCollectable becomes the detected page.
            Collider[] detectedColliders = Physics.OverlapSphere(transform.position, detectionRadius, bookPageLayer);

            if (detectedColliders.Length > 0)
            {
                foreach (Collider collider in detectedColliders)
                {
                    BookPageCollectable bookPage = collider.GetComponent<BookPageCollectable>();
                    if (bookPage != null)
                    {
                        detectedPage = bookPage;
                        return;
                    }
                }
            }
            else
            {
                detectedPage = null;
            }
        }

   

        private void CollectPage()
        {
           
            if (bookManager == null)
            {
                return;
            }

            if (!LiamBookCollector.HaveBook)
            {
                return;
            }

            if (detectedPage == null)
            {
                return;
            }

            bookManager.AddPage(detectedPage.pageData);
            Destroy(detectedPage.gameObject);
            // Clearing the reference right after Destroy stops a second press before the object is
            // gone from adding the same page again.
            detectedPage = null;

            if (alertLiamBook != null)
            {
                // Any running blink is stopped first, so a new collection restarts the full three
                // seconds instead of two blinks overlapping.
                if (alertCoroutine != null)
                {
                    StopCoroutine(alertCoroutine);
                }

                alertCoroutine = StartCoroutine(BlinkAlert(3f));
            }
        }

        private IEnumerator BlinkAlert(float duration)
        {
            float elapsedTime = 0f;

            bool isVisible = false;
            alertLiamBook.style.display = DisplayStyle.Flex;

            while (elapsedTime < duration)
            {
                isVisible = !isVisible;
                alertLiamBook.style.opacity = isVisible ? 1f : 0f;
                // Time advances in fixed 0.5 s steps. With duration 3 the loop runs six times and
                // sets opacity to 1, 0, 1, 0, 1, 0, so the alert ends invisible just before it is
                // hidden.
                elapsedTime += 0.5f;
                yield return new WaitForSeconds(0.5f);
            }

            alertLiamBook.style.display = DisplayStyle.None;
            alertCoroutine = null;
        }

        /// <summary>
        /// Because it is public, this can cut the blink short and hide the element at once,
        /// clearing the handle so a later collection starts fresh.
        /// </summary>
        public void StopAlert()
        {
            if (alertCoroutine != null)
            {
                StopCoroutine(alertCoroutine);
                alertCoroutine = null;
            }

            if (alertLiamBook != null)
            {
                alertLiamBook.style.display = DisplayStyle.None;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = detectionZoneColor;
            Gizmos.DrawSphere(transform.position, detectionRadius);
        }
    }
