/*
 * An executive title that owns an episode and a payment, both created by the constructor.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessEntities.Episode;
using OBROTRA.BusinessEntities.Payment;
using OBROTRA.BusinessObjects.ExecutiveTitle;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.ExecutiveTitle
{
	public class KLExecutiveTitle : objKLExecutiveTitle
	{
        private KLEpisode myEpisode;
        /// <summary>
        /// Setting the episode also copies its IDKLEpisode into the title. The constructor writes
        /// the field directly, so no copy happens there.
        /// </summary>
        public KLEpisode KLEpisode
        {
            get { return myEpisode; }
            set 
            {
                myEpisode = value;
                IDKLEpisode = myEpisode.IDKLEpisode;
            }
        }

		public KLPayment Payment { get; set; }
        public KLExecutiveTitle() 
        {
            myEpisode = new KLEpisode();
            Payment = new KLPayment();
        }
	}
}
