/*
 * Holds BitsStorage's mallet list, with the default mallet first.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Shop.Bits
{
    public class BitsInfoList
    {
        public List<BitsInfo> bitList;
    }
}
