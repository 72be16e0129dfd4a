using UnityEngine;

// Holds the form-2 boss music AudioSource (starts disabled): Boss6P2_1ModeTo2Mode enables it, Boss6P2_2Mode destroys it on death.
public class Boss6P2_2ModeMusic : MonoBehaviour
{
}
