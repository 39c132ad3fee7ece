// Stand-in for Google Mobile Ads: AdRequest and its Builder (test devices, keywords, targeting, extras).
using System;
using System.Collections.Generic;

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

        // What the request asks for; an ad here does not depend on it.
        internal List<string> testDevices;
        internal List<string> keywords;
        internal Gender? gender;
        internal DateTime? birthday;
        internal bool? childDirected;
        internal Dictionary<string, string> extras;

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();
            private readonly List<string> keywords = new List<string>();
            private Gender? gender;
            private DateTime? birthday;
            private bool? childDirected;
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender value)
            {
                gender = value;
                return this;
            }

            public Builder SetBirthday(DateTime value)
            {
                birthday = value;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool value)
            {
                childDirected = value;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                AdRequest r = new AdRequest();
                r.testDevices = new List<string>(testDevices);
                r.keywords = new List<string>(keywords);
                r.gender = gender;
                r.birthday = birthday;
                r.childDirected = childDirected;
                r.extras = new Dictionary<string, string>(extras);
                return r;
            }
        }
    }
}
