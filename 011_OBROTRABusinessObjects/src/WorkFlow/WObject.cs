namespace OBROTRA.BusinessObjects.WorkFlow
{
    /// <summary>
    /// Links a registered record to its workflow object within one class.
    /// </summary>
    public class WObject
    {
        public int IDRegister { get; set; }//0
        public int IDWObject { get; set; }//1
        public int IDWClass { get; set; }//2

        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public enum PropNames
        {
            IDRegister = 0,
            IDWObject = 1,
            IDWClass = 2,
        };
    }
}
