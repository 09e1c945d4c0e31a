/*
 * Base for scene components that ProController runs once the pro upgrade is unlocked.
 */
using UnityEngine;

public abstract class AbstractProUpgradeRewarder : MonoBehaviour
{
    public abstract void doProUpgradeReward();
}
