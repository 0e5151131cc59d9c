using UnityEngine;

namespace SolbeTro
{
    public class BigShipProp : PropsBase
    {
        void Start()
        {

        }
	
        // Update is called once per frame
        void Update()
        {
	
        }
    }
}
