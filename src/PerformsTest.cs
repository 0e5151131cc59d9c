/*
 * Builds one line of hardware facts (device type, graphics API version, graphics and system
 * memory, processor count, frequency and type) once at startup and shows it in the Text component
 * on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PerformsTest : MonoBehaviour
{

    private Text text;

	void Start ()
    {

        text = GetComponent<Text>();

        StringBuilder sb = new StringBuilder();
        sb.Append("dt:" + SystemInfo.deviceType + "   ");
        sb.Append("gdv:" + SystemInfo.graphicsDeviceVersion + "   ");
        sb.Append("gms:" + SystemInfo.graphicsMemorySize + "   ");
        sb.Append("sms:" + SystemInfo.systemMemorySize + "   ");
        sb.Append("pc:" + SystemInfo.processorCount + "   ");
        sb.Append("pf:" + SystemInfo.processorFrequency + "   ");
        sb.Append("pt:" + SystemInfo.processorType + "   ");
        
        // Without a Text on this object, the string is built but never shown.
        if(text != null)
        {
            text.text = sb.ToString();
        }
	}

}
