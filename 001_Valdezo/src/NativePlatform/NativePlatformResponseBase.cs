using System;
using JsonFx.Json;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// The answer side of a native platform call: the result's json and its Dto, the caller's
    /// callbacks, and OnSuccess for what a response keeps before onSuccess runs.
    /// </summary>
    public abstract class NativePlatformResponseBase<TDto> where TDto : ResponseDtoBase, new()
    {
        protected Action<TDto> onSuccess;
        protected Action<ErrorDto> onError;
        protected TDto data;
        protected string json;

        protected NativePlatformResponseBase()
        {
        }

        protected NativePlatformResponseBase(Action<TDto> onSuccess, Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        protected virtual void OnSuccess()
        {
        }

        /// <summary>
        /// Takes a result. A result that is not an object of the Dto's shape (an array, for one)
        /// leaves a blank Dto; the response reads such results from json.
        /// </summary>
        public void Succeed(string resultJson)
        {
            json = resultJson;
            try
            {
                data = JsonReader.Deserialize<TDto>(resultJson);
            }
            catch (Exception)
            {
                data = null;
            }
            if (data == null)
            {
                data = new TDto();
            }
            OnSuccess();
            if (onSuccess != null)
            {
                onSuccess(data);
            }
        }

        public void Fail(ErrorDto error)
        {
            if (onError != null)
            {
                onError(error);
            }
        }
    }
}
