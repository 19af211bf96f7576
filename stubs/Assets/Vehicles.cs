// Stand-ins for the bought vehicle physics (EVP) and traffic system (TS) assets: the game's scripts
// only switch, point or remove these components, so they hold no driving of their own.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour { }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}

public class TSSimpleCar : MonoBehaviour { }
public class TSTrafficAI : MonoBehaviour { }
public class TSNavigation : MonoBehaviour { }
public class TSAntiRollBar : MonoBehaviour { }
public class TSSimpleCar_Wheel : MonoBehaviour { }
