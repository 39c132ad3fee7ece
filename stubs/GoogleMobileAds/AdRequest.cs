// Stand-in for Google Mobile Ads: AdRequest and its Builder; an ad here does not depend on what the request asks for.
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        /// <summary>
        /// Every Builder call ignores its value and Build returns an empty request, while the SDK's
        /// Builder keeps each setting.
        /// </summary>
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder SetGender(Gender value)
            {
                return this;
            }

            public Builder SetBirthday(DateTime value)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool value)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
