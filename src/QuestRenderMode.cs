/*
 * Two render modes for quests: NonActive is 0 and the default, and Active is 1.
 */
using UnityEngine;

public enum QuestRenderMode
{
    NonActive,
    Active,
}
