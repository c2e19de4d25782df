// Stand-ins for the car-controller asset, which no registry serves, and for the tween component: only the
// members that the scripts use. The cameras print the car they follow.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour {
	Transform target;
	public Transform playerCar { get => target; set => Engine.Set(ref target, value, gameObject.name + " follows " + value.gameObject.name); }
}

public class RCC_FixedCamera : MonoBehaviour {
	Transform target;
	public Transform currentCar { get => target; set => Engine.Set(ref target, value, gameObject.name + " follows " + value.gameObject.name); }
}

public class TweenRotation : MonoBehaviour { }
