/*
 * Tracks shield and magnet stock for the run, loading both from ItemUtil at Init and writing every
 * change back to ItemUtil under the same ids before raising the matching event.
 */
namespace SolbeTro
{
    public class PropInfo
    {
        public event PropHandle<int> ShieldChangeEvent;
        public event PropHandle<int> MagnetChangeEvent;
        public delegate void PropHandle<T>(T curNum);

        int _shield;
        int _magnet;

        public PropInfo Init()
        {
            // Reads the stored stock; GameController.UseShieldCheck decrements Shield through the
            // property, so the lower count is stored too.
            _shield = ItemUtil.Get(2000);
            _magnet = ItemUtil.Get(2001);
            return this;
        }

        //护盾
        public int Shield
        {
            get
            {
                return _shield;
            }
            set
            {
                _shield = value;
                ItemUtil.Set(2000, value);
                if (ShieldChangeEvent != null) ShieldChangeEvent(_shield);
            }
        }

        //磁铁
        public int Magnet
        {
            get
            {
                return _magnet;
            }
            set
            {
                _magnet = value;
                ItemUtil.Set(2001, value);
                if (MagnetChangeEvent != null) MagnetChangeEvent(_magnet);
            }
        }
    }
}
