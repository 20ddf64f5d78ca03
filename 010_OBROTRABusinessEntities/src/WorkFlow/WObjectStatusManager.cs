/*
 * Tracks workflow state for one WObject: which object type applies, which statuses it may move to,
 * and its current and next status objects. Object types are kept in ListWObjetType, so a type
 * already in that list is reused instead of being fetched from WorkFlowBusinessRules again. Load
 * sets the current status and picks the object type. Changing either one empties the
 * available-status list, which GetAvaliableStatus rebuilds from the active type's rules on its
 * next call. The status lookups read ActiveWObjectType, so Load or LoadOjectTypeStateRules must
 * run first.
 */
using System.Collections.Generic;

using OBROTRA.BusinessObjects.WorkFlow;

namespace OBROTRA.BusinessEntities.WorkFlow
{
    public class WObjectStatusManager
    {
        #region Properties

        /// <summary>
        /// Holds every object type loaded so far. This class only adds to it, although the public
        /// setter can replace it.
        /// </summary>
        private List<OBROTRA.BusinessObjects.WorkFlow.objWObjectType> lstWObjectType = null;
        public List<OBROTRA.BusinessObjects.WorkFlow.objWObjectType> ListWObjetType
        {
            set { lstWObjectType = value; }
            get { return lstWObjectType; }
        }

        private OBROTRA.BusinessObjects.WorkFlow.objWObjectType activeWObjectType = null;
        public OBROTRA.BusinessObjects.WorkFlow.objWObjectType ActiveWObjectType
        {
            set { activeWObjectType = value; }
            get { return activeWObjectType; }
        }
        
        private OBROTRA.BusinessObjects.WorkFlow.objWObjectStatusType activeWObjectStatusType = null;
        public OBROTRA.BusinessObjects.WorkFlow.objWObjectStatusType ActiveWObjectStatusType
        {
            get { return activeWObjectStatusType; }
        }

        private OBROTRA.BusinessObjects.WorkFlow.objWObjectStatusType nextWObjectStatusType = null;
        public OBROTRA.BusinessObjects.WorkFlow.objWObjectStatusType NextWObjectStatusType
        {
            get { return nextWObjectStatusType; }
        }

        /// <summary>
        /// Returns -1 when no object type is active.
        /// </summary>
        public int IDDefaultStatus
        {
            get
            {
                if (ActiveWObjectType != null)
                    return ActiveWObjectType.IDWObjectStatusTypeDefault();
                return -1;
            }
        }

        private int iIDActualStatus;
        public int IDActualStatus
        {
            get { return iIDActualStatus; }
        }

        private int iIDNextStatus;
        public int IDNextStatus
        {
            get { return iIDNextStatus; }
            // Changing this does not clear nextWObjectStatusType. LoadNextWObjectStatusType()
            // notices the changed ID and looks the status up again.
            set 
            {
                if (iIDNextStatus != value)
                {
                    iIDNextStatus = value;
                }
            }
        }

        private WObject actualWObject = null;
        public WObject ActualWObject
        {
            get { return actualWObject; }
        }

        /// <summary>
        /// Holds the statuses reachable from IDActualStatus under the active type. An empty list
        /// means it has not been built yet.
        /// </summary>
        private List<objWObjectStatusType> listAvaliableWObjectStatusType = null;

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Creates an empty WObject for the class. Nothing is read from the database until
        /// LoadCurrentWObject or Load is called.
        /// </summary>
        public WObjectStatusManager(int iIDWClass)
        {
            actualWObject = new WObject();
            actualWObject.IDWClass = iIDWClass;
            ListWObjetType = new List<OBROTRA.BusinessObjects.WorkFlow.objWObjectType>();
            listAvaliableWObjectStatusType = new List<objWObjectStatusType>();
            activeWObjectStatusType = null;
            nextWObjectStatusType = null;
        }
        #endregion Constructors

        /// <summary>
        /// Fetches the WObject for the register right away, but selects no object type.
        /// </summary>
        public WObjectStatusManager(int iIDRegister, int iIDWClass) : this(iIDWClass)
        {
            LoadCurrentWObject(iIDRegister);
        }

        /// <summary>
        /// Loads the register's WObject first, then sets the status and object type from it.
        /// </summary>
        public void Load(int iIDRegister, int iAttributeValue, int iActualStatus)
        {
            LoadCurrentWObject(iIDRegister);
            Load(iAttributeValue, iActualStatus);
        }

        /// <summary>
        /// The available status list is emptied when the actual status changes. The object type
        /// is selected from the attribute value on every call.
        /// </summary>
        public void Load(int iAttributeValue, int iActualStatus)
        {
            if (iIDActualStatus != iActualStatus)
            {
                iIDActualStatus = iActualStatus;
                listAvaliableWObjectStatusType.Clear();
            }
            LoadOjectTypeStateRules(actualWObject.IDWClass, iAttributeValue);
        }

        /// <summary>
        /// Only a positive register triggers a fetch. Otherwise only IDRegister changes, and the
        /// other fields keep their previous values.
        /// </summary>
        public void LoadCurrentWObject(int iIDRegister)
        {
            actualWObject.IDRegister = iIDRegister;
            if (iIDRegister > 0)
                WorkFlowBusinessRules.GetWObjectByRegister(ref actualWObject);
        }

        public void ResetCurrentWObject(int iIDRegister)
        {
            // IDWObject is set to -1 before reloading, so with a register of zero or less the
            // object holds -1 instead of the old ID.
            actualWObject.IDWObject = -1;
            LoadCurrentWObject(iIDRegister);
        }

        /// <summary>
        /// Ignores IDs of zero or less. Otherwise it looks the type up by ID with the current
        /// object's class and attribute -1.
        /// </summary>
        public void LoadOjectTypeStateRules(int iIDWObjectType)
        {
            if (iIDWObjectType > 0)            
                LoadOjectTypeStateRules(iIDWObjectType, actualWObject.IDWClass, -1);            
        }

        public void LoadOjectTypeStateRules(int iIDWClass, int iAttributeValue)
        {
            LoadOjectTypeStateRules(-1, iIDWClass, iAttributeValue);
        }

       
        /// <summary>
        /// A positive iIDWObjectType selects by ID; a negative one selects by class and attribute.
        /// If the active type already matches, the method returns without changing anything.
        /// </summary>
        public void LoadOjectTypeStateRules(int iIDWObjectType, int iIDWClass, int iAttributeValue)
        {
            
            if (ActiveWObjectType != null)
                if ((ActiveWObjectType.IDWObjectType == iIDWObjectType && iIDWObjectType > 0)
                    || (ActiveWObjectType.IDWClass == iIDWClass && ActiveWObjectType.AttributeValue == iAttributeValue && iIDWObjectType < 0))
                    return;

            objWObjectType myWObjectType = null;
            // Example: if class 5 with attribute 2 is not in the list, GetIDWObjectType(5, 2)
            // supplies an ID. That ID is then looked up in the list before any new type is built.
            if (iIDWObjectType < 0 && iIDWClass > 0)
            { 
                myWObjectType = ListWObjetType.Find(delegate(objWObjectType oWObjectType) { return oWObjectType.IDWClass == iIDWClass && oWObjectType.AttributeValue == iAttributeValue; });
                
                if (myWObjectType == null)
                    iIDWObjectType = WorkFlowBusinessRules.GetIDWObjectType(iIDWClass, iAttributeValue);
            }
            
            if(iIDWObjectType > 0)
                myWObjectType = ListWObjetType.Find(delegate(objWObjectType oWObjectType) { return oWObjectType.IDWObjectType == iIDWObjectType; });
                

            // A newly built type gets its statuses and rules from WorkFlowBusinessRules and is
            // added to the list even when its ID is zero or less.
            if (myWObjectType == null)
            {
                myWObjectType = new objWObjectType();
                myWObjectType.IDWObjectType = iIDWObjectType;
                myWObjectType.IDWClass = iIDWClass;
                myWObjectType.AttributeValue = iAttributeValue;
                WorkFlowBusinessRules.GetStatusTypeAndRulesByObjectType(ref myWObjectType);
                ListWObjetType.Add(myWObjectType);
            }

            // Compares by reference. Clearing the list first makes GetAvaliableStatus rebuild it
            // for the new type instead of returning the old type's statuses.
            if (ActiveWObjectType != myWObjectType)
            {
                listAvaliableWObjectStatusType.Clear();
                ActiveWObjectType = myWObjectType;
                GetAvaliableStatus();
            }
                

            
        }

        /// <summary>
        /// Cached until the object type or the actual status changes. With no current status or no rule for it, every
        /// status is allowed. Otherwise only rule targets from the current status are allowed, plus
        /// the current status itself. Requires an active object type.
        /// </summary>
        public List<objWObjectStatusType> GetAvaliableStatus()
        {
            // The else branch copies the type's status list, so later edits to the returned list
            // leave ActiveWObjectType untouched. The returned list is the cached one itself, so
            // changing it changes the cache.
            if (listAvaliableWObjectStatusType.Count == 0)
            {
                // Load empties this list when IDActualStatus changes, so it is rebuilt for the
                // current status.
                if (IDActualStatus > 0 && ActiveWObjectType.ListWRule.Count > 0
                    && ActiveWObjectType.ListWRule.Exists(delegate(objWRule oWRule) { return oWRule.IDActualStatus == IDActualStatus; }))
                {
                    // Example: with statuses 1 to 4, rules 1 to 2 and 1 to 3, and IDActualStatus
                    // 1, the result is 1, 2 and 3. With IDActualStatus 4 and no rule from 4, all
                    // four statuses are returned.
                    this.listAvaliableWObjectStatusType = ActiveWObjectType.ListWObjectStatusType.FindAll(delegate(objWObjectStatusType oWObjectStatusType)
                                {
                                    return ActiveWObjectType.ListWRule.Exists(delegate(objWRule oWRule2) { return oWRule2.IDNextStatus == oWObjectStatusType.IDWObjectStatusType && oWRule2.IDActualStatus == IDActualStatus; })
                                        || oWObjectStatusType.IDWObjectStatusType == IDActualStatus;
                                });
                }
                else
                    listAvaliableWObjectStatusType = new List<objWObjectStatusType>(ActiveWObjectType.ListWObjectStatusType);
            }
            return listAvaliableWObjectStatusType;
        }

        public objWObjectStatusType LoadActiveWObjectStatusType()
        {
            // Reuses the cached status object while its ID still equals IDActualStatus; otherwise
            // it looks the status up again.
            if (activeWObjectStatusType != null 
                && activeWObjectStatusType.IDWObjectStatusType == iIDActualStatus)
                return activeWObjectStatusType;
            else
            {
                activeWObjectStatusType = GetWObjectStatusType(iIDActualStatus);
                return activeWObjectStatusType;
            }
        }

        public objWObjectStatusType LoadNextWObjectStatusType()
        {
            LoadNextWObjectStatusType(iIDNextStatus);
            return nextWObjectStatusType;
        }

        /// <summary>
        /// When the cached object's ID differs, iNextStatus is also stored as IDNextStatus before
        /// the lookup.
        /// </summary>
        public objWObjectStatusType LoadNextWObjectStatusType(int iNextStatus)
        {

            if (nextWObjectStatusType != null 
                && nextWObjectStatusType.IDWObjectStatusType == iNextStatus)                
                return nextWObjectStatusType;
            
            iIDNextStatus = iNextStatus;
            nextWObjectStatusType = GetWObjectStatusType(iNextStatus);    
             
            return nextWObjectStatusType;
        }

        /// <summary>
        /// A negative ID gives null without reading the active type. An ID absent from the active
        /// type's list also gives null, because List.Find returns null when nothing matches.
        /// </summary>
        private objWObjectStatusType GetWObjectStatusType(int iIDWObjectStatusType)
        {
            if(iIDWObjectStatusType < 0)
                return null;

            objWObjectStatusType myObjWObjectStatusType  = new objWObjectStatusType();            
            myObjWObjectStatusType = ActiveWObjectType.ListWObjectStatusType.Find(delegate(objWObjectStatusType oWST) { return oWST.IDWObjectStatusType == iIDWObjectStatusType; });
            
            return myObjWObjectStatusType;
        }
        
    }
}
