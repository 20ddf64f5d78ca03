using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Clase que hereda de GridView
    /// </summary>
    public class OBROTRAGridView : GridView
    {   /// <summary>
        /// Constructor que permite por defecto expandir los grupos.
        /// </summary>
        /// <param name="grid">GridControl</param>
        public OBROTRAGridView(GridControl grid) : base(grid)
        {
            // Groups open fully, and grouped columns still show as ordinary columns, since group
            // rows are hidden from the visible rows.
            OptionsBehavior.AutoExpandAllGroups = true;
            OptionsView.ShowGroupedColumns = true;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public OBROTRAGridView()
            : this(null)
        {

        }
        /// <summary>
        /// Nombre de la vista.
        /// </summary>
        protected override string ViewName
        {
            // Must match the registrator's ViewName so that the view and its registration pair up.
            get { return "OBROTRAGridView"; }
        }
        /// <summary>
        /// CreateDataController
        /// </summary>
        /// <returns>OBROTRADataController</returns>
        protected override BaseGridController CreateDataController()
        {
            return new OBROTRADataController();
        }
    }
    /// <summary>
    /// Clase OBROTRAGridControl
    /// </summary>
    public class OBROTRAGridControl : GridControl
    {
        /// <summary>
        /// RegisterAvailableViewsCore
        /// </summary>
        /// <param name="collection">InfoCollection</param>
        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            // base is not called, so this registrator is the only view type this control adds
            // here.
            collection.Add(new OBROTRAGridViewInfoRegistrator());
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Clase para inicializar las variables del GridView personalizado.
    /// </summary>
    public class OBROTRAGridViewInfoRegistrator : GridInfoRegistrator
    {   /// <summary>
        /// Nombre de la vista a registrar.
        /// </summary>
        public override string ViewName
        {
            get { return "OBROTRAGridView"; }
        }
        /// <summary>
        /// Crea una nueva vista personalizada.
        /// </summary>
        /// <param name="grid">GridControl</param>
        /// <returns>OBROTRAGridView</returns>
        public override DevExpress.XtraGrid.Views.Base.BaseView CreateView(GridControl grid)
        {
            return new Views.Grid.OBROTRAGridView(grid);
        }
        /// <summary>
        /// Creación de la información de la vista personalizada.
        /// </summary>
        /// <param name="view">View que hereda de BaseView</param>
        /// <returns>BaseViewInfo</returns>
        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(DevExpress.XtraGrid.Views.Base.BaseView view)
        {
            // The "as" cast yields null for a view that is not a OBROTRAGridView.
            return new OBROTRAGridViewInfo((view as Views.Grid.OBROTRAGridView));
        }
    }
    /// <summary>
    /// Controlador de datos que excluye las filas de grupo de los índices visibles.
    /// </summary>
    public class OBROTRADataController : CurrencyDataController
    {
        /// <summary>
        /// Reconstrucción de los índices visible en relación al grupo.
        /// </summary>
        protected override void BuildVisibleIndexes()
        {
            base.BuildVisibleIndexes();
            // With no grouped columns there are no group rows, so the base list is kept as is.
            if (GroupedColumnCount == 0) return;
            // The indexes are copied out before Clear because the list is rebuilt in place.
            int[] indices = new int[VisibleIndexes.Count];
            VisibleIndexes.CopyTo(indices, 0);
            VisibleIndexes.Clear();
            foreach (int index in indices)
            {
                // Group rows are dropped so that only data rows remain visible; with
                // AutoExpandAllGroups, the data rows follow one another without group headers.
                if (IsGroupRowHandle(index)) continue;
                VisibleIndexes.Add(index);
            }
        }
    }
    /// <summary>
    /// Clase OBROTRAGridViewINfo
    /// </summary>
    public class OBROTRAGridViewInfo : GridViewInfo
    {   /// <summary>
        /// Constructor que permite heredar de GridViewInfo e inicializar una vista personalizada.
        /// </summary>
        /// <param name="view">GridView</param>
        public OBROTRAGridViewInfo(GridView view)
            : base(view)
        { }
        /// <summary>
        /// Permite obtener el número de registros en el footer.
        /// </summary>
        /// <param name="rowHandle">Número de la fila a obtener del registro.</param>
        /// <param name="nextRowHandle">Número de la próxima fila del siguiente registro.</param>
        /// <param name="isExpanded">Valor verdadero si la fila está expandida.</param>
        /// <returns>Número de filas de los footers.</returns>
        public override int GetRowFooterCount(int rowHandle, int nextRowHandle, bool isExpanded)
        {
            DevExpress.Data.GroupRowInfo rowInfo = View.DataController.GroupInfo.GetGroupRowInfoByControllerRowHandle(rowHandle);
            DevExpress.Data.GroupRowInfo newRowInfo = View.DataController.GroupInfo.GetGroupRowInfoByControllerRowHandle(nextRowHandle);
            // Group rows are no longer visible rows, so the outermost group starting at the next
            // row stands in for it when footers are counted.
            newRowInfo = GetStartGroup(newRowInfo, nextRowHandle);
            // Null means the next row is in no group; the same group means no group ends here.
            // Both cases keep the default count.
            if (newRowInfo == null || newRowInfo == rowInfo)
                return base.GetRowFooterCount(rowHandle, nextRowHandle, isExpanded);
            // Passes that group's handle in place of the next data row, so the footers of every
            // group closing before it are counted.
            return base.GetRowFooterCount(rowHandle, newRowInfo.Handle, isExpanded);
        }
        /// <summary>
        /// Obtiene el grupo más externo que comienza en la próxima fila.
        /// </summary>
        /// <param name="newRowInfo">Grupo de fila</param>
        /// <param name="nextRowHandle">Próximo manejador de fila</param>
        /// <returns>GroupRowInfo</returns>
        private GroupRowInfo GetStartGroup(GroupRowInfo newRowInfo, int nextRowHandle)
        {
            if (newRowInfo == null) return null;
            while (newRowInfo.ParentGroup != null)
            {
                // Climbs only while the parent group's first row is this same row, and stops at
                // the first parent that began earlier.
                if (newRowInfo.ParentGroup.ChildControllerRow == nextRowHandle)
                    newRowInfo = newRowInfo.ParentGroup;
                else
                    break;
            }
            return newRowInfo;
        }
    }
}
