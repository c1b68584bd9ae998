/*
 * Serializable record holding bundle, name and image strings for an app.
 */
using System;

namespace TesingTemplate
{
    [Serializable]
    public struct DataMoreApp
    {
        public string bundle;
        public string name;
        public string image;
    }
}
