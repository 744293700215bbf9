/*
 * Holds a code, facility and message copied from a native error record. Engine keeps one instance
 * and refreshes it each time its Error property is read, so Clone gives a snapshot that later
 * reads will not change.
 */
using System;

namespace SolteLin.Burner {

    public class ErrorInfo : ICloneable {
        private int code;
        private ErrorFacility facility;
        private string msg;

        internal ErrorInfo() {
        }

        public int Code {
            get { return code; }
            internal set { code = value; }
        }

        public ErrorFacility Facility
        {
            get { return facility; }
            internal set { facility = value; }
        }

        public string Message
        {
            get { return msg; }
            internal set { msg = value; }
        }

        public object Clone() {
            ErrorInfo info = new ErrorInfo();
            info.Code = Code;
            info.Facility = Facility;
            info.Message = Message;

            return info;
        }

        /// <summary>
        /// Returns false and keeps the earlier values when the pointer is zero, so a caller may
        /// still see the previous error.
        /// </summary>
        internal bool CopyFromNative(IntPtr nativeError) {
            if (IntPtr.Zero == nativeError) {
                return false;
            }
            Code = NativeAPI.ErrorInfo_code(nativeError);
            Facility = NativeAPI.ErrorInfo_facility(nativeError);
            Message = NativeAPI.ErrorInfo_messageString(nativeError);
            return true;
        }
    }
}
