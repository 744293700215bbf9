/*
 * Turns the device layer's USB keyboard state into the business-layer keyboard state.
 * ServiceToBusiness is the overridden conversion hook: it builds a fresh business object, copies
 * the three percent and three absolute axis values across, and passes the pressed keys to
 * ConvertKeyTypesToReviewUsbKeyTypes only when at least one key is down. That helper walks the
 * keys through a switch that pairs each KeyTypes member with the ReviewUsbKey member of the same
 * name. Keys it has no case for are written to the log through ReviewHelper.Instance and left out.
 * No fields are kept, so calls share no state and need no set order.
 */
using System.Collections.Generic;
using HID_USB_Keyboard;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;

namespace Syravex.Video.Modules.Keyboards.Translators
{
    /// <summary>
    /// Translates a USBKeyboardState from the device layer into an IReviewUsbKeyboardState business
    /// object. Only the service-to-business direction is overridden here.
    /// </summary>
    public class UsbKeyboardTranslator : EntityMapperTranslator<IReviewUsbKeyboardState, USBKeyboardState>
    {
        /// <summary>
        /// Each call builds a new ReviewUsbKeyboardState, so the result shares no instance with the
        /// device state passed in.
        /// </summary>
        protected override IReviewUsbKeyboardState ServiceToBusiness(IEntityTranslatorService service, USBKeyboardState value)
        {
            // The concrete type is created here, but the method returns it as
            // IReviewUsbKeyboardState, so callers only see the interface.
            var reviewKeyboardState = new Business_Entities.ReviewUsbKeyboardState();

            // The axis values are copied as they are, with no scaling or clamping, so their ranges
            // are whatever the device layer delivers.
            reviewKeyboardState.XPercent = value.XPercent;
            // Y and Z follow the same pattern as X. Each property is copied on its own, with no
            // check that the three axes agree with one another.
            reviewKeyboardState.YPercent = value.YPercent;
            reviewKeyboardState.ZPercent = value.ZPercent;
            // The absolute values are read from the device state separately from the percent
            // values. Neither is worked out from the other here, so a mismatch in the source
            // passes through unchanged.
            reviewKeyboardState.XAbsolute = value.XAbsolute;
            reviewKeyboardState.YAbsolute = value.YAbsolute;
            reviewKeyboardState.ZAbsolute = value.ZAbsolute;
            // With no pressed keys, PressedKeys is not assigned and keeps whatever value a new
            // ReviewUsbKeyboardState starts with. PressedKeys must not be null here, or reading
            // Count throws.
            if (value.PressedKeys.Count > 0)
            {
                // PressedKeys receives a newly built list, so later changes to the device's
                // PressedKeys collection do not reach the business object. For example,
                // [KeyTypes.valZoomIn, KeyTypes.valZoomIn] becomes [ReviewUsbKey.valZoomIn,
                // ReviewUsbKey.valZoomIn].
                reviewKeyboardState.PressedKeys = ConvertKeyTypesToReviewUsbKeyTypes(value.PressedKeys);
            }
            // The device state passed in is only read and never changed. The caller gets the new
            // object.
            return reviewKeyboardState;
        }
        /// <summary>
        /// Converts each device key to a business key, keeping the input order and any duplicates.
        /// An empty input gives an empty list, never null.
        /// </summary>
        public List<ReviewUsbKey> ConvertKeyTypesToReviewUsbKeyTypes(IList<KeyTypes> keyTypesList)
        {
            // A new list is made on every call, so each caller owns its result and nothing is
            // shared between conversions.
            var resultList = new List<ReviewUsbKey>();
            // A null keyTypesList makes the foreach throw NullReferenceException.
            // ServiceToBusiness only calls this after Count has already been read and found
            // greater than zero.
            foreach (var key in keyTypesList )
            {
                // The mapping goes by name, not by numeric value. Each case names its target
                // member outright, so KeyTypes and ReviewUsbKey do not need matching underlying
                // numbers, and reordering either enum does not change the result.
                switch (key)
                {
                    // Each input key matches at most one case, so the order of the cases does not
                    // affect the result. Only the order of the input list decides the order of the
                    // output.
                    case KeyTypes.valCenter:
                        resultList.Add(ReviewUsbKey.valCenter);
                        break;
                    case KeyTypes.valCenterOn:
                        resultList.Add(ReviewUsbKey.valCenterOn);
                        break;
                    case KeyTypes.valFocusFar:
                        resultList.Add(ReviewUsbKey.valFocusFar);
                        break;
                    case KeyTypes.valFocusNear:
                        resultList.Add(ReviewUsbKey.valFocusNear);
                        break;
                    case KeyTypes.valIrisClose:
                        resultList.Add(ReviewUsbKey.valIrisClose);
                        break;
                    case KeyTypes.valIrisOpen:
                        resultList.Add(ReviewUsbKey.valIrisOpen);
                        break;
                    case KeyTypes.valLightOff:
                        resultList.Add(ReviewUsbKey.valLightOff);
                        break;
                    case KeyTypes.valLightOn:
                        resultList.Add(ReviewUsbKey.valLightOn);
                        break;
                    case KeyTypes.valPresetGo:
                        resultList.Add(ReviewUsbKey.valPresetGo);
                        break;
                    case KeyTypes.valPresetSet:
                        resultList.Add(ReviewUsbKey.valPresetSet);
                        break;
                    case KeyTypes.valWashOff:
                        resultList.Add(ReviewUsbKey.valWashOff);
                        break;
                    case KeyTypes.valWashOn:
                        resultList.Add(ReviewUsbKey.valWashOn);
                        break;
                    case KeyTypes.valWiperOff:
                        resultList.Add(ReviewUsbKey.valWiperOff);
                        break;
                    case KeyTypes.valWiperOn:
                        resultList.Add(ReviewUsbKey.valWiperOn);
                        break;
                    case KeyTypes.valZoomIn:
                        resultList.Add(ReviewUsbKey.valZoomIn);
                        break;
                    case KeyTypes.valZoomOut:
                        resultList.Add(ReviewUsbKey.valZoomOut);
                        break;
                    case KeyTypes.valRotationLeft:
                        resultList.Add(ReviewUsbKey.valRotationLeft);
                        break;
                    case KeyTypes.valAuxOn:
                        resultList.Add(ReviewUsbKey.valAuxOn);
                        break;
                    case KeyTypes.valAuxOff:
                        resultList.Add(ReviewUsbKey.valAuxOff);
                        break;
                    case KeyTypes.valRotationRight:
                        resultList.Add(ReviewUsbKey.valRotationRight);
                        break;
                    case KeyTypes.valPanLeft:
                        resultList.Add(ReviewUsbKey.valPanLeft);
                        break;
                    case KeyTypes.valTiltDown:
                        resultList.Add(ReviewUsbKey.valTiltDown);
                        break;
                    case KeyTypes.valPanRight:
                        resultList.Add(ReviewUsbKey.valPanRight);
                        break;
                    case KeyTypes.valTiltUp:
                        resultList.Add(ReviewUsbKey.valTiltUp);
                        break;
                    // valNone is carried through as a key of its own rather than skipped.
                    case KeyTypes.valNone:
                        resultList.Add(ReviewUsbKey.valNone);
                        break;
                    case KeyTypes.valPresetClear:
                        resultList.Add(ReviewUsbKey.valPresetClear);
                        break;
                    case KeyTypes.valPatternGo:
                        resultList.Add(ReviewUsbKey.valPatternGo);
                        break;
                    case KeyTypes.valPatternSet:
                        resultList.Add(ReviewUsbKey.valPatternSet);
                        break;
                    case KeyTypes.valTourGo:
                        resultList.Add(ReviewUsbKey.valTourGo);
                        break;
                    case KeyTypes.valTourStop:
                        resultList.Add(ReviewUsbKey.valTourStop);
                        break;
                    case KeyTypes.valAutoFocus:
                        resultList.Add(ReviewUsbKey.valAutoFocus);
                        break;
                    case KeyTypes.valAutoIris:
                        resultList.Add(ReviewUsbKey.valAutoIris);
                        break;
                    case KeyTypes.valMenu:
                        resultList.Add(ReviewUsbKey.valMenu);
                        break;
                    // The keypad's keys, which the modules' USB keyboard commands read.
                    case KeyTypes.One:
                        resultList.Add(ReviewUsbKey.One);
                        break;
                    case KeyTypes.Two:
                        resultList.Add(ReviewUsbKey.Two);
                        break;
                    case KeyTypes.Three:
                        resultList.Add(ReviewUsbKey.Three);
                        break;
                    case KeyTypes.Four:
                        resultList.Add(ReviewUsbKey.Four);
                        break;
                    case KeyTypes.Five:
                        resultList.Add(ReviewUsbKey.Five);
                        break;
                    case KeyTypes.Six:
                        resultList.Add(ReviewUsbKey.Six);
                        break;
                    case KeyTypes.Seven:
                        resultList.Add(ReviewUsbKey.Seven);
                        break;
                    case KeyTypes.Eight:
                        resultList.Add(ReviewUsbKey.Eight);
                        break;
                    case KeyTypes.Nine:
                        resultList.Add(ReviewUsbKey.Nine);
                        break;
                    case KeyTypes.Zero:
                        resultList.Add(ReviewUsbKey.Zero);
                        break;
                    case KeyTypes.Camera:
                        resultList.Add(ReviewUsbKey.Camera);
                        break;
                    case KeyTypes.Monitor:
                        resultList.Add(ReviewUsbKey.Monitor);
                        break;
                    case KeyTypes.Site:
                        resultList.Add(ReviewUsbKey.Site);
                        break;
                    case KeyTypes.Enter:
                        resultList.Add(ReviewUsbKey.Enter);
                        break;
                    case KeyTypes.Tag:
                        resultList.Add(ReviewUsbKey.Tag);
                        break;
                    // Keypad_4 and Keypad_6 map to ReviewUsbKey members with the same names. They
                    // are not merged into Four and Six above.
                    case KeyTypes.Keypad_4:
                        resultList.Add(ReviewUsbKey.Keypad_4);
                        break;
                    case KeyTypes.Keypad_6:
                        resultList.Add(ReviewUsbKey.Keypad_6);
                        break;
                    case KeyTypes.Keypad_PageUp:
                        resultList.Add(ReviewUsbKey.Keypad_PageUp);
                        break;
                    case KeyTypes.Keypad_PageDown:
                        resultList.Add(ReviewUsbKey.Keypad_PageDown);
                        break;
                    case KeyTypes.Keypad_Period:
                        resultList.Add(ReviewUsbKey.Keypad_Period);
                        break;

                    // A key with no case here is logged and dropped, so the result can be shorter
                    // than the input. A new KeyTypes value needs its own case to reach the
                    // business layer.
                    default:
                        // The loop keeps going after this branch, so one unmapped key does not
                        // stop the others from converting. Each unmapped key writes its own log
                        // entry. The message does not include the key's value. For example,
                        // [valZoomIn, an unmapped key, One] gives [ReviewUsbKey.valZoomIn,
                        // ReviewUsbKey.One] and one log entry.
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error in converting KeysTypes to ReviewUsbKeys");
                        break;
                }
            }
            // If every input key falls to the default branch, this list is empty.
            // ServiceToBusiness still assigns it, so PressedKeys then holds an empty list instead
            // of its starting value.
            return resultList;
        }
    }
}
