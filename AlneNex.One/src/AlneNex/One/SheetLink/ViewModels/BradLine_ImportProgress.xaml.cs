/*
 * Progress model for an import: it keeps the import data from construction and, in RunProcess,
 * passes it through a fixed sequence of helper calls, one of which also receives TaskMethod. It
 * then hands the data and a handler from ExternalEventHandlerProvider to LumenPrism.brgk.
 */
using System.Windows.Threading;
using AlneNex.One.Commons;
using Support;


namespace AlneNex.One.SheetLink.ViewModels
{
    public class ImportProgressModel : ProgressModel
    {
        #region Constructor

        private readonly kj _importData;
        internal ImportProgressModel(kj importData)
        {
            _importData = importData;
            wpm.cpyu(this, aeob.dfwi());
        }
        #endregion

        public override void RunProcess()
        {
            InstanceHolder1186.crqg(_importData, true);
            wra.cqbx(_importData, this);
            SingletonHolder1895
            .cpen(InstanceHolder3746.csly(_importData), TaskMethod);
            LumenPrism.brgk(ExternalEventHandlerProvider.cuan(), _importData);
            BaselineHolder.cypu(ExternalEventHandlerProvider.cuan());
        }
    }
}
