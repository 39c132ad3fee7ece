// Stand-in for the Facebook SDK for Unity: the result interfaces handed to callbacks, and the one result class behind them.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    // A reply: its data as a dictionary, and the same data as the JSON text the server would send.
    internal class Result : IGraphResult, ILoginResult, IAppRequestResult, IShareResult
    {
        public Result(Dictionary<string, object> data)
        {
            ResultDictionary = data;
            RawResult = System.Text.Json.JsonSerializer.Serialize(data);
        }

        public static Result Failed(string message)
        {
            Dictionary<string, object> error = new Dictionary<string, object> { { "message", message } };
            Result result = new Result(new Dictionary<string, object> { { "error", error } });
            result.Error = message;
            return result;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public Texture2D Texture { get; set; }

        public AccessToken AccessToken { get; set; }
    }
}
