using System.Windows.Forms;

namespace OBROTRA.Windows.Forms
{
    /// <summary>
    /// Base of the wizard screens: a wizard filling the form, starting with a welcome step and one
    /// intermediate step, to which the derived form adds its own steps.
    /// </summary>
    public class FormWizardBase : FormBase
    {
        protected WizardBase.WizardControl WizardBase;
        protected WizardBase.StartStep defaultStartStep;
        protected WizardBase.IntermediateStep defaultIntermediateStep;

        public FormWizardBase()
        {
            WizardBase = new WizardBase.WizardControl();
            defaultStartStep = new WizardBase.StartStep();
            defaultIntermediateStep = new WizardBase.IntermediateStep();
            SuspendLayout();
            defaultStartStep.Name = "defaultStartStep";
            defaultIntermediateStep.Name = "defaultIntermediateStep";
            WizardBase.Name = "WizardBase";
            WizardBase.Dock = DockStyle.Fill;
            WizardBase.WizardSteps.Add(defaultStartStep);
            WizardBase.WizardSteps.Add(defaultIntermediateStep);
            Controls.Add(WizardBase);
            ResumeLayout(false);
        }
    }
}
