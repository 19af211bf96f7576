/*
 * Runs a lockable container that a tagged activator opens either directly or through a spawned
 * lock puzzle. The activator is found by tag in OnEnable, and Start reads the required tool from
 * the first lock component found on lockObj. Trigger enter and exit show or hide the interact
 * button and set activatorDetected. Activate either runs the SendMessage hooks of an unlocked
 * container or checks the activator's inventory. After a passed check it hides GUI, spawns a copy
 * of lockObj above the activator and wires it to this container, then hides the activator and
 * disables this component.
 */
using UnityEngine;
using LHToolkit.Misc;

namespace LHToolkit
{
    public class LHContainer : MonoBehaviour
    {
        public GameManager gameManager;
        /// <summary>
        /// When true, Activate takes the lock path; when false it only runs activateFunctions.
        /// </summary>
        public bool locked = true;
        public Transform lockObj;
        public GameObject interactButton;
        public string lockedCaption = "Locked Door";
        public string unlockedCaption = "Open Door";
        public float captionWidth = 300;
        public float captionHeight = 100;
        public GUISkin guiSkin;
	    public AudioClip soundLocked;
	    public AudioClip soundActivate;
        public string activatorTag = "Player";
        public string activateButton = "Fire1";
        public string activateAnimation = "Take 001";
        public GameObject[] GUIToEnable;
        public GameObject[] GUIToDisable;
        public GameObject[] toDisableAfterSuccess;
        public GameObject[] toEnableAfterSuccess;
        /// <summary>
        /// Used by Activate on an unlocked container; entries with no receiver or an empty method
        /// name are skipped.
        /// </summary>
        public ActivateFunctions[] activateFunctions;
        /// <summary>
        /// Used by FailActivate with the same skip rule as activateFunctions.
        /// </summary>
        public FailFunctions[] failFunctions;
        /// <summary>
        /// Set in OnEnable; gives the inventory for CheckRequiredTool and the spawn position for
        /// the lock copy.
        /// </summary>
        internal GameObject activator;
        internal bool activatorDetected;
        public float detectDistance = 3.0f;
        public float detectAngle = 180.0f;
        /// <summary>
        /// Empty means no tool is needed, and CheckRequiredTool then returns true.
        /// </summary>
        internal string requiredTool = string.Empty;
        internal int requiredToolIndex;
        private string controlsType = string.Empty;
        internal int index;
        public GameObject textshow;
        private float timeSinceTap;
        public static int picksLeft = 20;
        [System.Serializable]
        public class FailFunctions
        {
            public Transform reciever;
            public string functionName;
        }

        [System.Serializable]
        public class ActivateFunctions
        {
            public Transform Reciever;
            public string FunctionName;
        }

        void OnEnable()
        {
            // OnEnable runs on every enable, so the activator is looked up again each time this
            // component is switched back on.
            activator = GameObject.FindGameObjectWithTag(activatorTag);
            Debug.Log(activator.name);
        }

        public void Start()
        {
            controlsType = "android";
            print("android");

            // Lock types are tried in a fixed order (LHLock, LHSafeLock, LHBombLock, LHPanelLock)
            // and only the first match supplies requiredTool; with none present it stays empty.
            if (lockObj)
            {
                if (lockObj.GetComponent<LHLock>())
                {
                    requiredTool = lockObj.GetComponent<LHLock>().requiredTool;
                }
                else if (lockObj.GetComponent<LHSafeLock>())
                {
                    requiredTool = lockObj.GetComponent<LHSafeLock>().requiredTool;
                }
                else if (lockObj.GetComponent<LHBombLock>())
                {
                    requiredTool = lockObj.GetComponent<LHBombLock>().requiredTool;
                }
                else if (lockObj.GetComponent<LHPanelLock>())
                {
                    requiredTool = lockObj.GetComponent<LHPanelLock>().requiredTool;
                }
            }
            
        }
        public void Update()
        {
        }

        public void OnTriggerEnter(Collider other)
        {
            // Only colliders carrying activatorTag count, so other objects passing through neither
            // show the button nor set the flag.
            if (other.tag == activatorTag)
            {
            	interactButton.SetActive(true);
                activatorDetected = true;
            }
          
        }
        public void OnTriggerExit(Collider other)
        {
            if (other.tag == activatorTag)
            {
                interactButton.SetActive(false);
                activatorDetected = false;
            }
        }

        public void ManualActivate()
        {
            // Sets the same flag a trigger entry would, without needing a collider overlap.
            activatorDetected = true;
            
        }
        public void AnimateContainer()
        {
            // Without an Animation component nothing happens at all. While a clip is already
            // playing, no clip or sound starts again, but the collider and hint are still removed.
            if (GetComponent<Animation>())
            {
                if (!GetComponent<Animation>().isPlaying)
                {
                    if (activateAnimation != string.Empty)
                    {
                        GetComponent<Animation>().Play(activateAnimation);
                    }
                    else
                    {
                        GetComponent<Animation>().Play();
                    }
                    if (soundActivate)
                    {
                        GetComponent<AudioSource>().PlayOneShot(soundActivate);
                    }
                }
                // Removing the BoxCollider stops later trigger entries from showing the interact
                // button again.
                Destroy(GetComponent<BoxCollider>());
                // GameObject.Find only returns active objects, so this hides a "hint" object that
                // is currently visible.
                if (GameObject.Find("hint") != null)
                {
                    GameObject.Find("hint").SetActive(false);
                }
            }
        }

        public void FailActivate()
        {
            foreach (FailFunctions f in failFunctions)
            {
                if (f.reciever && !string.IsNullOrEmpty(f.functionName))
                {
                    // SendMessage calls the named method on every script attached to the
                    // receiver's GameObject.
                    f.reciever.SendMessage(f.functionName);
                }
            }
        }
        public void Activate()
        {
            if (locked)
            {
                if (lockObj)
                {
                    // Cleared before the tool check and set back to true only on failure, so a
                    // failed attempt can be retried.
                    activatorDetected = false;
                    
                    // An inactive activator makes this call do nothing, with no sound or message.
                    if (activator.activeSelf)
                    {
                        if (CheckRequiredTool())
                        {
                            DisableOtherGUI();
                            // The copy spawns 5 units above the activator with no rotation; an
                            // activator at (2, 0, 4) gives a lock at (2, 5, 4).
                            Transform lockInstance =
                                Instantiate(lockObj,
                                    new Vector3(activator.transform.position.x,
                                        activator.transform.position.y + 5.0f,
                                        activator.transform.position.z), Quaternion.identity);
                            // The spawned copy gets references to this container and to the
                            // activator, using the same type order as Start.
                            if (lockInstance.GetComponent<LHLock>())
                            {
                                lockInstance.GetComponent<LHLock>().lockParent = transform;
                                lockInstance.GetComponent<LHLock>().activator = activator;
                            }
                            else if (lockInstance.GetComponent<LHSafeLock>())
                            {
                                lockInstance.GetComponent<LHSafeLock>().lockParent = transform;
                                lockInstance.GetComponent<LHSafeLock>().activator = activator;
                            }
                            else if (lockInstance.GetComponent<LHBombLock>())
                            {
                                lockInstance.GetComponent<LHBombLock>().lockParent = transform;
                                lockInstance.GetComponent<LHBombLock>().activator = activator;
                            }
                            else if (lockInstance.GetComponent<LHPanelLock>())
                            {
                                lockInstance.GetComponent<LHPanelLock>().lockParent = transform;
                                lockInstance.GetComponent<LHPanelLock>().activator = activator;
                            }
                            // The activator is hidden and this component disabled while the lock
                            // copy is in use.
                            activator.SetActive(false);
                            enabled = false;
                        }
                        else
                        {
                            // The failure branch plays soundLocked through the AudioSource on this
                            // object.
                            print("You don't have any " + requiredTool);
                            activatorDetected = true;
                            GetComponent<AudioSource>().PlayOneShot(soundLocked);
                        }
                    }
                }
                else
                {
                    // A locked container without a lock object can never be opened through
                    // Activate; it only plays the locked sound.
                    print("This container can't be unlocked");
                    GetComponent<AudioSource>().PlayOneShot(soundLocked);
                }
            }
            else
            {
                // Unlocked containers skip every check and just notify the configured receivers.
                foreach (ActivateFunctions f in activateFunctions)
                {
                    if (f.Reciever && !string.IsNullOrEmpty(f.FunctionName))
                    {
                        f.Reciever.SendMessage(f.FunctionName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at once when no tool is required. Otherwise it scans the whole activator
        /// inventory for a slot whose tool matches and whose count is above zero. The loop does not
        /// stop at a match, so the last qualifying slot wins. For example, with slots [key x0, key
        /// x2, key x1] and requiredTool "key", indexes 1 and 2 qualify and 2 is stored. A non-empty
        /// requiredTool with no lockObj returns false.
        /// </summary>
        public bool CheckRequiredTool()
        {
            bool found = false;
            if (requiredTool != string.Empty)
            {
                if (lockObj)
                {
                    LHInventory inventory = activator.GetComponent<LHInventory>();
                    for(int i=0; i < inventory.inventory.Length; i++)
                    {
                        if (inventory.inventory[i].tool == requiredTool && inventory.inventory[i].count > 0)
                        {
                            found = true;
                            if (lockObj.GetComponent<LHLock>())
                            {
                                // LHLock and LHPanelLock take the index through a static field,
                                // the other two through a field on the lockObj component; both are
                                // written before Activate instantiates lockObj.
                                LHLock.requiredToolIndex = i;
                            }
                            else if (lockObj.GetComponent<LHSafeLock>())
                            {
                                lockObj.GetComponent<LHSafeLock>().requiredToolIndex = i;
                            }
                            else if (lockObj.GetComponent<LHBombLock>())
                            {
                                lockObj.GetComponent<LHBombLock>().requiredToolIndex = i;
                            }
                            else if (lockObj.GetComponent<LHPanelLock>())
                            {
                                 LHPanelLock.requiredToolIndex = i;
                            }
                        }
                    }
                }
            }
            else
            {
                found = true;
            }
            return found;
        }

        public void EnableOtherGUI()
        {
            // Called from LevelComplete and LevelFail to bring back GUI when the level ends.
            foreach (GameObject guiToEnable in GUIToEnable)
            {
                guiToEnable.SetActive(true);
            }
        }
       

        public void DisableOtherGUI()
        {
            // Called by Activate just before the lock copy is spawned.
            foreach (GameObject guiToDisable in GUIToDisable)
            {
                guiToDisable.SetActive(false);
            }
        }
        /// <summary>
        /// Not called here; public so other scripts or SendMessage hooks can run it after a
        /// success.
        /// </summary>
        public void DisableIfSuccess()
        {
            foreach(GameObject go in toDisableAfterSuccess)
            {
                go.SetActive(false);
            }
        }
        public void EnableIfSuccess()
        {
            foreach (GameObject go in toEnableAfterSuccess)
            {
                go.SetActive(true);
            }
        }

       public void LevelComplete()
        {
            EnableOtherGUI();
            // StartCoroutine by name runs the coroutine on gameManager, so it keeps running even
            // if this object is later disabled. LevelComplete gets the int 1 as its argument.
            gameManager.StartCoroutine("LevelComplete", 1); 
        }
        public void LevelFail()
        {
            EnableOtherGUI();
            // LevelFailed gets the float 3 as its argument.
            gameManager.StartCoroutine("LevelFailed", 3f);
        }

    }
}
