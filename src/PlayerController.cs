/*
 * Provides the first-person player's two tools, chosen with keys 1 and 2. Bare hands blow up
 * tagged bombs with the right button and drag tagged objects with the left one. The launcher drags
 * the same objects and pushes them forward on release. Each mouse press raycasts from this
 * object's camera and stores the result in hit, so later frames of a drag act on the same object.
 * Ranges and launch force come from StaticInfo through a repeating Refresh. Explosions raise the
 * Manager's Spawned_Exploded count, and one kind can unlock a GameJolt trophy.
 */
using GameJolt;
using UnityEngine;
using UnityEngine.UI;


public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Keys 1 and 2 pick entries 0 and 1. Update acts only on the exact, case-sensitive names
    /// "Unarmed" and "Launcher".
    /// </summary>
    public string[] weapon;
    /// <summary>
    /// Tool models in the same order: index 0 is active only while unarmed, and index 1 only while
    /// the launcher is selected.
    /// </summary>
    public GameObject[] weapons;
    /// <summary>
    /// Raycast distance for left-click grabs with either tool, overwritten from
    /// StaticInfo.RayLength by Refresh.
    /// </summary>
    public int pickupRange;
    /// <summary>
    /// Raycast distance for right-click explosions, also copied from StaticInfo.RayLength, so after
    /// each Refresh it equals pickupRange.
    /// </summary>
    public int explodeRange;
    /// <summary>
    /// Strength passed to AddForce when the launcher lets go of an object.
    /// </summary>
    public int launcherForce;
    /// <summary>
    /// This is a field, so the hold and release branches in later frames reuse the result of the
    /// raycast made when the button went down; a press that hits nothing leaves them no collider.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Set to whatever the last left-click ray hit with either tool, whatever its tag.
    /// </summary>
    public GameObject target;
    GameObject player;
    GameObject playerCam;
    public GameObject explosionParticles;
    public GameObject explosionParticlesBig;
    public GameObject explosionParticlesNuke;
    public GameObject explosionParticlesMegaNuke;
    /// <summary>
    /// Screen position of the grabbed object at grab time. Only its z, the depth from Camera.main,
    /// is reused, so a drag keeps the object at that distance.
    /// </summary>
    Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object's centre and the point under the cursor at that depth, so
    /// grabbing off-centre doesn't snap the centre to the cursor.
    /// </summary>
    Vector3 offset;
    public string usingWeapon = "unarmed";

    void Start () {
        // Start needs weapon to have at least one entry.
        usingWeapon = weapon[0];
        player = (GameObject.FindWithTag("Player"));
        // The drag code copies this object's rotation, so the scene must contain an object with
        // this name.
        playerCam = (GameObject.Find("FirstPersonCharacter"));

        // InvokeRepeating runs on scaled time, so while Time.timeScale is 0 the ranges and force
        // keep their last values.
        InvokeRepeating("Refresh",0.1f,0.1f);
    }

	void Refresh () {
        pickupRange = StaticInfo.RayLength;
        explodeRange = StaticInfo.RayLength;
        launcherForce = StaticInfo.LauncherForce;
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            usingWeapon = weapon[0];
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            usingWeapon = weapon[1];
        }

        // Any other name leaves both models hidden.
        if (usingWeapon == "Unarmed") {
            weapons[0].SetActive(true);
        } else {
            weapons[0].SetActive(false);
        }

        if (usingWeapon == "Launcher") {
            weapons[1].SetActive(true);
        } else {
            weapons[1].SetActive(false);
        }
            

            if (usingWeapon == "Unarmed") {
                if (Input.GetMouseButtonDown(1)) {
                    // Needs a Camera component on this same object. Explosions reach as far as
                    // explodeRange.
                    Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, explodeRange)) {
						// Each bomb kind has a plain tag and a "&Dragable" tag. The four checks
						// differ only in the particle prefab they spawn, and only this first kind
						// can unlock a trophy.
						if (hit.collider.tag == "Destructible" || hit.collider.tag == "Destructible&Dragable") {
							print (string.Empty + hit.transform.gameObject.GetComponent<Rigidbody> ().velocity);
                        int trophyID = 61388;
                        // The trophy counts as earned when PlayerPrefs holds 1 under "GotTrophie"
                        // plus the id. It is requested only for a player marked logged in. The
                        // flag is written only in the success callback, so a failed request is
                        // tried again on the next such explosion.
                        bool got = (PlayerPrefs.GetInt("GotTrophie" + trophyID) == 1);
                        if (!got)
                            if (PlayerPrefs.GetInt("PlayerLoggedIn")==1)
                                GameJolt.API.Trophies.Unlock(trophyID, (success) => {
                                    if (success) {
                                        Debug.Log("Success!");
                                        PlayerPrefs.SetInt("GotTrophie"+trophyID,1);
                                    } else {
                                        Debug.Log("Something went wrong");
                                    }
                                });
                        print (hit.transform.gameObject + " Destroyed");
							// Destroy takes effect at the end of the frame, so the position read
							// on the next line for the particles is still valid.
							Destroy (hit.transform.gameObject);
							Instantiate (explosionParticles, hit.transform.gameObject.transform.position, Quaternion.identity);
							// Needs a scene object named Manager carrying Spawned_Exploded, whose
							// count drives the 100-explosion check there.
							GameObject.Find ("Manager").GetComponent<Spawned_Exploded> ().exploded += 1;
						}
						if (hit.collider.tag == "BigBomb" || hit.collider.tag == "BigBomb&Dragable") {
							print (hit.transform.gameObject + " Destroyed");
							Destroy (hit.transform.gameObject);
							Instantiate (explosionParticlesBig, hit.transform.gameObject.transform.position, Quaternion.identity);
							GameObject.Find ("Manager").GetComponent<Spawned_Exploded> ().exploded += 1;
						}
						if (hit.collider.tag == "Nuke" || hit.collider.tag == "Nuke&Dragable") {
							print (hit.transform.gameObject + " Destroyed");
							Destroy (hit.transform.gameObject);
							Instantiate (explosionParticlesNuke, hit.transform.gameObject.transform.position, Quaternion.identity);
							GameObject.Find ("Manager").GetComponent<Spawned_Exploded> ().exploded += 1;
						}
						if (hit.collider.tag == "MegaNuke" || hit.collider.tag == "MegaNuke&Dragable") {
							print (hit.transform.gameObject + " Destroyed");
							Destroy (hit.transform.gameObject);
							Instantiate (explosionParticlesMegaNuke, hit.transform.gameObject.transform.position, Quaternion.identity);
							GameObject.Find ("Manager").GetComponent<Spawned_Exploded> ().exploded += 1;
						}
                    }
                }
            }

            if (usingWeapon == "Unarmed") {

                if (Input.GetMouseButtonDown(0)) {
                    Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, pickupRange)) {
                        target = hit.transform.gameObject;
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                            screenPoint = Camera.main.WorldToScreenPoint(hit.transform.gameObject.transform.position);
                            // Example: with the centre at world (0,1,5) and the cursor mapping to
                            // (0.2,1,5) at that depth, offset is (-0.2,0,0). Later frames then
                            // place the centre 0.2 left of the cursor point.
                            offset = hit.transform.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                            // Gravity is off while held so the object stays where the cursor puts
                            // it.
                            hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = false;

                        }
                    }
                }
                if (Input.GetMouseButton(0) && hit.collider != null) {
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                        print (hit.transform.gameObject + " Clicked on.");
                        // The held object takes the camera's facing, and frozen rotation stops
                        // physics from spinning it while its position is set directly each frame.
                        hit.transform.rotation = playerCam.GetComponent<Transform>().rotation;
                        hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = true;
                        hit.transform.position = curPosition;
                    }
                }
                if (Input.GetMouseButtonUp(0) && hit.collider != null) {
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                        // Gravity and rotation come back and velocity is cleared, so the object
                        // drops from rest instead of keeping speed gained while dragged.
                        hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
                        hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = false;
                        hit.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    }
                }
            }

            if (usingWeapon == "Launcher") {
                if (Input.GetMouseButtonDown(0)) {
                    Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, pickupRange)) {
                        target = hit.transform.gameObject;
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                            screenPoint = Camera.main.WorldToScreenPoint(hit.transform.gameObject.transform.position);
                            offset = hit.transform.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                            hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = false;

                        }
                    }
                }
                if (Input.GetMouseButton(0) && hit.collider != null) {
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                        print (hit.transform.gameObject + " Clicked on.");
                        hit.transform.rotation = playerCam.GetComponent<Transform>().rotation;
                        hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = true;
                        // Unlike bare hands, the launcher clears velocity on every held frame.
                        hit.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                        hit.transform.position = curPosition;
                    }
                }
                if (Input.GetMouseButtonUp(0) && hit.collider != null) {
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Destructible&Dragable" || hit.collider.tag == "BigBomb&Dragable" || hit.collider.tag == "Nuke&Dragable" || hit.collider.tag == "MegaNuke&Dragable") {
                        hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
                        hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = false;
                        // A single AddForce in the default force mode along this object's forward.
                        // Example: force 1000 on a 1 kg body with a 0.02 s fixed step adds about
                        // 20 units per second of speed.
                        hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * launcherForce);
                    }
                }
            }
    }
}
