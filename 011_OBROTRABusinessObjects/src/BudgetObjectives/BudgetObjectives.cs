/*
 * Groups two nested data classes under an outer BudgetObjectives class, which has only an empty
 * public constructor and no state. objBudgetObjectives holds a yearly budget target for a cost
 * center, department, customer or folder. For that target it stores existing and new business
 * values, five matter and five client canvasser slots, folder details and billed fee figures.
 * objOpportunity holds a sales opportunity and points back to a budget objective through
 * IDBudgetObjectives. Outside code names the nested types through the outer class, as in
 * BudgetObjectives.objOpportunity.
 */
using System;

namespace OBROTRA.BusinessObjects.BudgetObjectives
{
    /// <summary>
    /// The outer class serves only as a scope for the two nested types; its instances carry no
    /// data, so the nested classes can be used without constructing it.
    /// </summary>
    public class BudgetObjectives
    {
        public BudgetObjectives() { }

        // Objects
        public class objBudgetObjectives
        {
            /// <summary>
            /// IDBudgetObjectives is a plain int, so an unsaved object reads 0 here, while every
            /// other link and figure is nullable and reads null until it is set.
            /// </summary>
            public int IDBudgetObjectives { get; set; }
            public Nullable<int> IDCostCenter { get; set; }
            public Nullable<int> IDDepartment { get; set; }
            public Nullable<int> IDEntityCustomer { get; set; }
            public Nullable<int> IDEntityCustomerPotential { get; set; }
            public Nullable<int> IDKLFolder { get; set; }
            public Nullable<int> Year { get; set; }
            public Nullable<decimal> ValueBusinessExisting { get; set; }
            public Nullable<decimal> ValueBusinessNew { get; set; }
            public Nullable<bool> BudgetClosed { get; set; }
            /// <summary>
            /// Matter canvassers come in five numbered slots, each holding an ID, a percentage and
            /// a Calc value. The first slot's ID is named MatterIDCanvasser, while slots 2 to 5 use
            /// MatterIDEntityCanvasser plus the slot number, so code that walks the slots by name
            /// must handle slot 1 separately.
            /// </summary>
            public Nullable<int> MatterIDCanvasser { get; set; }
            public Nullable<decimal> MatterCanvasserPercentage { get; set; }
            public Nullable<decimal> MatterCanvasserCalc { get; set; }
            public Nullable<int> MatterIDEntityCanvasser2 { get; set; }
            public Nullable<decimal> MatterCanvasserPercentage2 { get; set; }
            public Nullable<decimal> MatterCanvasserCalc2 { get; set; }
            public Nullable<int> MatterIDEntityCanvasser3 { get; set; }
            public Nullable<decimal> MatterCanvasserPercentage3 { get; set; }
            public Nullable<decimal> MatterCanvasserCalc3 { get; set; }
            public Nullable<int> MatterIDEntityCanvasser4 { get; set; }
            public Nullable<decimal> MatterCanvasserPercentage4 { get; set; }
            public Nullable<decimal> MatterCanvasserCalc4 { get; set; }
            public Nullable<int> MatterIDEntityCanvasser5 { get; set; }
            public Nullable<decimal> MatterCanvasserPercentage5 { get; set; }
            public Nullable<decimal> MatterCanvasserCalc5 {get;set;}
            /// <summary>
            /// Client canvassers mirror the matter slots, with five triples of ID, percentage and
            /// Calc, but all five IDs follow the ClientIDEntityCanvasser pattern and the first has
            /// no number suffix.
            /// </summary>
            public Nullable<int> ClientIDEntityCanvasser {get;set;}
            public Nullable<decimal> ClientCanvasserPercentage {get;set;}
            public Nullable<decimal> ClientCanvasserCalc {get;set;}
            public Nullable<int> ClientIDEntityCanvasser2 {get;set;}
            public Nullable<decimal> ClientCanvasserPercentage2 {get;set;}
            public Nullable<decimal> ClientCanvasserCalc2 {get;set;}
            public Nullable<int> ClientIDEntityCanvasser3 {get;set;}
            public Nullable<decimal> ClientCanvasserPercentage3 {get;set;}
            public Nullable<decimal> ClientCanvasserCalc3 {get;set;}
            public Nullable<int> ClientIDEntityCanvasser4 {get;set;}
            public Nullable<decimal> ClientCanvasserPercentage4 {get;set;}
            public Nullable<decimal> ClientCanvasserCalc4 {get;set;}
            public Nullable<int> ClientIDEntityCanvasser5 {get;set;}
            public Nullable<decimal> ClientCanvasserPercentage5 {get;set;}
            public Nullable<decimal> ClientCanvasserCalc5 {get;set;}
            public string MatterManager { get; set; }
            public string ClientManager { get; set; }
            public Nullable<DateTime> OpenDate { get; set; }
            public Nullable<DateTime> CloseDate { get; set; }
            public string FolderStatus { get; set; }
            public Nullable<int> IDOpportunity { get; set; }
            /// <summary>
            /// Billed fees are given as a current value, two earlier values and an accumulated
            /// total; nothing in this class computes any of them from the others.
            /// </summary>
            public Nullable<decimal> BilledValueFees { get; set; }
            public Nullable<decimal> BilledValueFeesPrev1 { get; set; }
            public Nullable<decimal> BilledValueFeesPrev2 { get; set; }
            public Nullable<decimal> BilledValueFeesAccumulated { get; set; }
            public Nullable<int> CreatedByUser { get; set; }
            public Nullable<int> ModifiedByUser { get; set; }
            public Nullable<DateTime> CreateDate { get; set; }
            public Nullable<DateTime> ModifyDate { get; set; }
        }

        public class objOpportunity
        {
            public int IDOpportunity { get; set; }
            public Nullable<int> IDCostCenter { get; set; }
            public Nullable<int> IDDepartment { get; set; }
            public Nullable<int> IDEntityCustomer { get; set; }
            public Nullable<int> IDEntityCustomerPotential { get; set; }
            public string Opportunity { get; set; }
            public Nullable<int> IDManager { get; set; }
            public Nullable<int> IDCanvasser { get; set; }
            public Nullable <DateTime> Date { get; set; }
            public Nullable<decimal> Value { get; set; }
            public Nullable<int> CreatedByUser { get; set; }
            public Nullable<int> ModifiedByUser { get; set; }
            public Nullable<DateTime> CreateDate { get; set; }
            public Nullable<DateTime> ModifyDate { get; set; }
            /// <summary>
            /// Year and BudgetClosed share their names with fields of objBudgetObjectives and sit
            /// beside the IDBudgetObjectives link; nothing here keeps them in step with the linked
            /// record.
            /// </summary>
            public Nullable<int> IDBudgetObjectives { get; set; }
            public Nullable<int> Year { get; set; }
            public Nullable<bool> BudgetClosed { get; set; }
            public Nullable<int> IDRevenueEstimate { get; set; }
        } 

    }
}
