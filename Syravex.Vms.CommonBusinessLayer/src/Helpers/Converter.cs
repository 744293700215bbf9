/*
 * Translates output relay states between the web-service enum and uppercase text, in both
 * directions: Off and On map to "OFF" and "ON", and anything else falls back to "UNKNOWN" or
 * Unknown.
 */
using System;


namespace Syravex.Vms.CommonBusinessLayer.Helpers
{
    internal static class Converter
    {
        public static string ConvertOutRelayState(NextivaWS.OutputRelayStates state)
        {
            // Any state other than Off or On, including Unknown, returns this default.
            string _result = "UNKNOWN";
            switch (state)
            {
                case NextivaWS.OutputRelayStates.Off:
                    _result = "OFF";
                    break;
                case NextivaWS.OutputRelayStates.On:
                    _result = "ON";
                    break;
            }
            return _result;
        }

        public static NextivaWS.OutputRelayStates ConvertOutputRelayState(String state)
        {
            NextivaWS.OutputRelayStates _result = NextivaWS.OutputRelayStates.Unknown;
            if (!String.IsNullOrEmpty(state))
            {
                // Upper-casing makes the match case-insensitive, so "on" or "On" gives On, while
                // unmatched text stays Unknown.
                switch (state.ToUpper())
                {
                    case "ON":
                        _result = NextivaWS.OutputRelayStates.On;
                        break;
                    case "OFF":
                        _result = NextivaWS.OutputRelayStates.Off;
                        break;
                }
            }

            return _result;
        }

    }
}
