/*
 * Holds PuckStorage's puck list, with the default puck first.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Shop.Pucks
{
    public class PuckInfoList
    {
        public List<PuckInfo> puckList;
    }
}
