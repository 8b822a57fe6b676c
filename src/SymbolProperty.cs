/*
 * Collects a symbol when E is pressed while an object tagged Symbol is within range: it raises
 * Code.symbols, passes this object's transform to EnemyController and sets its collectedSymbol
 * flag, plays a varied pickup sound and shows a warning line.
 */
using UnityEngine;

public class SymbolProperty : MonoBehaviour
{
    public float range = 3f;

    Symbols pos;

    public GameObject symbolCollectSound;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Interact();
        }
    }

    public void Interact()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            if (hit.collider.CompareTag("Symbol"))
            {
                Code.symbols++;              

                // The position stored is this object's, not the symbol's.
                EnemyController.collectedSymbolPos = transform;
                EnemyController.collectedSymbol = true;

                if (symbolCollectSound != null)
                {                                        
                    GameObject sound = Instantiate(symbolCollectSound, hit.transform.position, Quaternion.identity);

                    if (sound.GetComponent<AudioSource>() != null)
                    {
                        AudioSource source = sound.GetComponent<AudioSource>();
                        // Volume is picked between 0.25 and 1 and pitch between 0.9 and 1.2 so
                        // repeats sound different; the instance is removed after two seconds.
                        source.volume = Random.Range(0.25f, 1f);
                        source.pitch = Random.Range(0.9f, 1.2f);
                    }

                    Destroy(sound, 2f);
                }

                StartCoroutine(Dialogue.instance.DialogueText("He's coming! I have to hide!", 5f));

                Destroy(hit.collider.gameObject);
            }
        }
    }
}
