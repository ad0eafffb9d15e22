// Plain stand-ins for scripts that the level's scene holds and this project does not: GameController
// only turns them on and off by class name.
using UnityEngine;

public class SelfDamageView : MonoBehaviour {
}

public class SmoothMouseLook : MonoBehaviour {
}

public class VRCamera : MonoBehaviour {
}

public class Navigator : MonoBehaviour {
}

public class Nightvision : MonoBehaviour {
}
