// Stand-in for the Logo ERP's UnityObjects COM library, which cannot be had here.
// It keeps the members that IntegrationLib calls. A login with a user name and a firm number
// opens a session; the application key passed with it is neither made nor judged here.
using System;

namespace UnityObjects
{
    public class UnityApplication
    {
        int _lastError;
        string _lastErrorString = "";

        public string Version() { return "Logo Objects 22900"; }

        public bool LoginEx(string userName, string password, int firmNr, string dllAndKey)
        {
            if (!string.IsNullOrEmpty(userName) && firmNr > 0)
            {
                FirmNr = firmNr;
                return true;
            }
            _lastError = 1;
            _lastErrorString = "No user name or firm number";
            return false;
        }

        public int FirmNr { get; private set; }
        public int GetLastError() { return _lastError; }
        public string GetLastErrorString() { return _lastErrorString; }

        // Value 157 is the product type that cLogoUtils.LogoItemType reads; 23 stands for one
        // edition of the ERP. Any other value is unknown here.
        public int GetValue(short value) { return value == 157 ? 23 : 0; }

        public int GetPID() { return System.Diagnostics.Process.GetCurrentProcess().Id; }

        public void Disconnect() { }

        public Data NewDataObject(DataObjectType type) { return new Data(type, FirmNr); }
    }
}
