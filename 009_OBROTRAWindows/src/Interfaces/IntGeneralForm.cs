/*
 * Contract for data-entry forms: load, populate combos, fill the object, save, delete, reset, and
 * raise TsMainItemClicked.
 */
using System;

namespace OBROTRA.Windows.Interfaces
{
    public interface IntGeneralForm
    {
        event  EventHandler TsMainItemClicked;
        void LoadForm();
        bool FillClass();
        bool save();
        Boolean Delete();
        bool Reset();
        bool LoadCombos();
    }
}
