using System;
using System.Linq;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using System.Windows;
using System.Windows.Forms;
using Utils = OBROTRA.Util;
using OBROTRA.Util; 
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using DevExpress.XtraEditors.Popup;

namespace OBROTRA.UserProcess
{
    #region Nuevo tipo de dato: DateEditCustom con funcionalidad para fechas.
    /// <summary>
    /// Repository item of the new type DateEditCustom.
    /// </summary>
    [UserRepositoryItem("RegisterDateEditCustom")]
    public class RepositoryItemDateEditCustom : RepositoryItemDateEdit
    {
        /// <summary>
        /// Name of the new type data DateEditCustom.
        /// </summary>
        public const string CustomEditName = "DateEditCustom";

        /// <summary>
        /// Registration runs from whichever class is touched first, this repository item or
        /// DateEditCustom, so the editor name is known before any instance is built.
        /// </summary>
        static RepositoryItemDateEditCustom()
        {
            RegisterDateEditCustom();
        }
        /// <summary>
        /// RepositoryItem constructor.
        /// </summary>
        public RepositoryItemDateEditCustom()
        {

        }
        /// <summary>
        /// Gets the name of the Editor.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                // Must equal the name passed to EditorClassInfo, or the name finds no registered
                // editor classes.
                return CustomEditName;
            }
        }
        /// <summary>
        /// Registration of the Editor.
        /// </summary>
        public static void RegisterDateEditCustom()
        {
            Image img = null;
            // Ties the name to the editor, repository item, view info and painter types; a null
            // image means no picture is given for it.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(DateEditCustom), typeof(RepositoryItemDateEditCustom), typeof(DateEditCustomViewInfo), new DateEditCustomPainter(), true, img));
        }
        /// <summary>
        /// Assign of the Editor.
        /// </summary>
        /// <param name="item">The Editor.</param>
        public override void Assign(DevExpress.XtraEditors.Repository.RepositoryItem item)
        {
            // BeginUpdate and EndUpdate batch the property copy; EndUpdate sits in finally so the
            // update is closed even if base.Assign throws.
            BeginUpdate();
            try
            {
                base.Assign(item);
                var source = item as RepositoryItemDateEditCustom;
                if (source == null) return;
                FieldDatabase = source.FieldDatabase;
            }
            finally
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// Gets or sets which is the name of the field in the database where it is stored information.
        /// </summary>
        [
        Description("Gets or sets which is the name of the field in the database where it is stored information."),
        Browsable(true)
        ]
        public string FieldDatabase { get; set; }
    }
    /// <summary>
    /// Class of the new type DateEditCustom.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class DateEditCustom : DateEdit
    {
        static DateEditCustom()
        {
            RepositoryItemDateEditCustom.RegisterDateEditCustom();
        }
        /// <summary>
        /// DateEdit constructor.
        /// </summary>
        public DateEditCustom()
        {
        }
        /// <summary>
        /// Gets the RepositoryItem of the DateEdit.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEditCustom Properties
        {
            // The "as" cast gives null if the base properties are of another repository item type.
            get { return base.Properties as RepositoryItemDateEditCustom; }
        }
        /// <summary>
        /// Gets the name of the Editor.
        /// </summary>
        public override string EditorTypeName
        {
            // Same constant as the repository item, so the control and its item resolve to one
            // registration.
            get { return RepositoryItemDateEditCustom.CustomEditName; }
        }
        /// <summary>
        /// Creates a new form of time selection for the new type of data in DateEdit.
        /// </summary>
        /// <returns>The popup for DateEditCustom</returns>
        protected override PopupBaseForm CreatePopupForm()
        {
            // Supplies the custom popup in place of the one DateEdit would create.
            return new DateEditCustomPopupForm(this);
        }
        
    }
    /// <summary>
    /// ViewInfo of the new type data DateEditCustom.
    /// </summary>
    public class DateEditCustomViewInfo : DateEditViewInfo
    {
        /// <summary>
        /// Constructor of DateEditCustomViewInfo.
        /// </summary>
        /// <param name="item">RepositoryItem</param>
        public DateEditCustomViewInfo(RepositoryItem item) : base(item) { }
    }
    /// <summary>
    /// Paint of the new type data DateEditCustom.
    /// </summary>
    public class DateEditCustomPainter : ButtonEditPainter
    {
        /// <summary>
        /// Constructor of DateEditCustomPainter.
        /// </summary>
        public DateEditCustomPainter() : base() { }
    }
    /// <summary>
    /// Popup for the new data type DateEditCustom.
    /// </summary>
    public class DateEditCustomPopupForm : VistaPopupDateEditForm
    {
        /// <summary>
        /// Constructor of the DateEditCustomPopupForm.
        /// </summary>
        /// <param name="ownerEdit">DateEditCustom</param>
        public DateEditCustomPopupForm(DateEditCustom ownerEdit) : base(ownerEdit) { }
    }
    #endregion

    /// <summary>
    /// Argumentos del evento de selección de ítems mediante marcas de verificación.
    /// </summary>
    public class GridCheckMarkSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Número indica la fila actual.
        /// </summary>
        public int RowHandle { get; set; }
        /// <summary>
        /// Valor verdadero si se produce cualquier cancelación.
        /// </summary>
        public bool Cancel { get; set; }
        /// <summary>
        /// Valor verdadero si el ítem está seleccionado actualmente.
        /// </summary>
        public bool IsCurrentlySelected { get; set; }
        /// <summary>
        /// ítem que describe el CheckBox o elemento seleccionado.
        /// </summary>
        public object Item { get; set; }
    }

    /// <summary>
    /// Clase para modificar el aspecto del popup para la interface de búsqueda de lookupEditCobo
    /// en el data source.
    /// </summary>
    public class PopupGridLookUpEditComboForm : PopupGridLookUpEditForm
    {

        /// <summary>
        /// Botón de ver todos de tipo DevExpress.XtraEditors.SimpleButton
        /// </summary>
        public SimpleButton ShowAllButton { get; set; }
        /// <summary>
        /// Constructor del PopupGridLookUpEditComboForm
        /// </summary>
        /// <param name="owner">GridLookUpEditCombo</param>
        public PopupGridLookUpEditComboForm(GridLookUpEditCombo owner) : base(owner)
        {

        }
        /// <summary>
        /// Método que inicializa los botones del popup.
        /// </summary>
        protected override void SetupButtons()
        {
            base.SetupButtons();
            // Looks for an existing "ShowAll" child so that repeated SetupButtons calls do not add
            // a second button. When one is found, ShowAllButton is not reassigned.
            Control btn = this.Controls.Cast<Control>().ToList().FirstOrDefault(b => b.Name == "ShowAll");
            if (btn == null)
            {
                // Setting Parent adds the button to Controls, which is where the search above and
                // ShowPopupForm find it by name.
                ShowAllButton = new SimpleButton() { Parent = this };
                ShowAllButton.Name = "ShowAll";
                // Anchored bottom-right so the button follows the corner when the popup is
                // resized.
                ShowAllButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                ShowAllButton.Text = "( " + DBUtils.GetResourceString("All", "Todas") + " )";
                ShowAllButton.Width = 60;
                ShowAllButton.Height = 16;
                ShowAllButton.Visible = true;
                // Keeps the button above the popup's other child controls.
                ShowAllButton.BringToFront();
            }
        }
        /// <summary>
        /// Método que posiciona el botón de ver todos y se muestra el popup.
        /// </summary>
        public override void ShowPopupForm()
        {
            base.ShowPopupForm();
            // Runs after base.ShowPopupForm so that the form size and CloseButtonRect are already
            // laid out.
            Control btn = this.Controls.Cast<Control>().ToList().FirstOrDefault(b => b.Name == "ShowAll");
            if (btn != null)
                btn.Location = new Point(this.Size.Width - 70, base.ViewInfo.CloseButtonRect.Location.Y);
        }
    }
}
