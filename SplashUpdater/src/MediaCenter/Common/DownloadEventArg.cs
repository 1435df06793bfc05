/*
 * Event data for UpdateComplete, holding one flag that tells handlers whether the update package
 * was installed.
 */
using System;

namespace MediaCenter.Common
{
    public class DownloadEventArg : EventArgs
    {
        private bool _mSuccessed;

        public DownloadEventArg(bool successed)
        {
            _mSuccessed = successed;
        }

        public bool Successed
        {
            get => _mSuccessed;
            set => _mSuccessed = value;
        }
    }
}
