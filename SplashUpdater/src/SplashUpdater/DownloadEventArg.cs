/*
 * Carries one success flag for a download event. The constructor sets it, and handlers can read or
 * overwrite it through Successed.
 */
using System;

namespace SplashUpdater
{
    public class DownloadEventArg : EventArgs
    {
        private bool _mSuccessed;

        public DownloadEventArg(bool successed)
        {
            this._mSuccessed = successed;
        }

        public bool Successed
        {
            get
            {
                return this._mSuccessed;
            }
            set
            {
                this._mSuccessed = value;
            }
        }
    }
}
