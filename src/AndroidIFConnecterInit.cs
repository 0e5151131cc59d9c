/*
 * On Awake, creates the Android bridge through Instance and initializes quality settings.
 */
using UnityEngine;

public class AndroidIFConnecterInit : MonoBehaviour
{
    void Awake()
    {
        AndroidIFConnecter.Instance.Init();
        QualitySetting.Init();
    }
}
