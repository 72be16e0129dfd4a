using UnityEngine;

// The stage-6 boss zone's alien spawner: an AlienSCreator, switched on by s6_FinalLine.
public class AlienCreator : AlienSCreator
{
}
