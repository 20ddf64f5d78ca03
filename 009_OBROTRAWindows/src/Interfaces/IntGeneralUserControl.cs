/*
 * Contract for user controls that load, populate combos, fill their object and reset.
 */
namespace OBROTRA.Windows.Interfaces
{
    public interface IntGeneralUserControl
    {
        void LoadControl();
        bool FillClass();
        bool Reset();
        bool LoadCombos();
    }
}
