using UnityEngine;

// The boss-5 zone's bomber spawner: an EnemyCreator whose importEnemy is EnemyRBoomer, switched on by s5_FinalLine.
public class EnemyRBoomerCreator : EnemyCreator
{
}
