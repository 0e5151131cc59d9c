/*
 * A parameterless UnityEvent, made serializable so it can be set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SolbeTro
{
    [System.Serializable]
    public class PartnerSkillEvent : UnityEvent
    {
    }
}
