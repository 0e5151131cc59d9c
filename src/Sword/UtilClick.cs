/*
 * Throttles clicks with one shared static timestamp. IsVaildClick only tests the timestamp and
 * Record only updates it, so a caller must call Record after accepting a click for the interval to
 * apply.
 */
using UnityEngine;

namespace Sword
{
    class UtilClick
    {
        public static float CLICK_INTERVAL = 0.5f;
        public static float CurrentClick = 0;

        public static bool IsVaildClick()
        {
            float mTime = Time.time;
            // The test is strictly greater, in scaled game seconds. After Record at 10.0, a check
            // at 10.4 returns false and one at 10.6 returns true.
            if (mTime - CurrentClick > CLICK_INTERVAL)
            {
                return true;
            }
            return false;
        }

        public static void Record()
        {
            CurrentClick = Time.time;
        }
    }

}
