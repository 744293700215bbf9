/*
 * Declares the player module's action names class, which adds no names or behaviour of its own to
 * the inherited Infrastructure.Interface.Constants.ActionNames.
 */
using System;

namespace Syravex.Video.Modules.Player.Constants
{
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {

        #region Constructors

        /// <summary>
        /// Action names constructor
        /// </summary>
        public ActionNames()
            : base()
        {

        }

        #endregion Constructors

    }
}
