/*
 * A trigger ahead of the role that keeps the active obstacles inside it; the role's automatic
 * skill waits for ObstacleList to hold one.
 */
using System.Collections.Generic;

namespace SolbeTro
{
    public class ObsCheck : ItemsInRange<ObsCheck, ObstacleBase>
    {
        public List<ObstacleBase> ObstacleList
        {
            get { return inRange; }
        }

        protected override bool Keeps(ObstacleBase obs)
        {
            return obs.isActive;
        }
    }
}
