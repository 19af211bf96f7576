// Stand-in for the bought lock-picking toolkit (LHToolkit): the lock components that LHContainer
// reads and fills in, and the tool inventory. The lock puzzles themselves are not rebuilt.
using UnityEngine;

namespace LHToolkit
{
    public class LHLock : MonoBehaviour
    {
        public string requiredTool = "";
        public Transform lockParent;
        public GameObject activator;
        public static int requiredToolIndex;
    }

    public class LHPanelLock : MonoBehaviour
    {
        public string requiredTool = "";
        public Transform lockParent;
        public GameObject activator;
        public static int requiredToolIndex;
    }

    public class LHSafeLock : MonoBehaviour
    {
        public string requiredTool = "";
        public Transform lockParent;
        public GameObject activator;
        public int requiredToolIndex;
    }

    public class LHBombLock : MonoBehaviour
    {
        public string requiredTool = "";
        public Transform lockParent;
        public GameObject activator;
        public int requiredToolIndex;
    }
}

namespace LHToolkit.Misc
{
    public class LHInventory : MonoBehaviour
    {
        [System.Serializable]
        public class Slot
        {
            public string tool;
            public int count;
        }

        public Slot[] inventory = new Slot[0];
    }
}
