/*
 * Declares the enums used by the water meter import. MeterDetailFor gives each member an explicit
 * integer value, while MeterStatus marks a meter as either imported or raised as an exception.
 */
#region System Namespaces

using System;

#endregion System Namespaces

#region Welririx Namespaces

using Welririx.Core;
using Welririx.UI.Web;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

#endregion Welririx Namespaces

namespace Welririx.MeterManagement.Water
{
    public static class WaterMeterImportEnums
    {
        #region Meter Action Delegate MeterDetailFor

        public enum MeterDetailFor
        {
            Activity = 65,
            Route = 82
        }

        #endregion Meter Action Delegate MeterDetailFor

        public enum MeterStatus
        {
            Imported,
            Exception
        }
    }
}
