/*
 * Extends the shared smart-part names with AddCreateSyncGroupView, a string constant whose value
 * is its own name; the constructor does nothing beyond calling the base constructor.
 */
namespace Syravex.Video.Modules.Player.Constants
{
    public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
    {
        /// <summary>
        /// AddCreateSyncGroupView
        /// </summary>
        public const string AddCreateSyncGroupView = "AddCreateSyncGroupView";


        #region Constructors

        /// <summary>
        /// Smart parts names constructor
        /// </summary>
        public SmartPartsNames()
            : base()
        {

        } 
       
        #endregion Constructors

    }

}
