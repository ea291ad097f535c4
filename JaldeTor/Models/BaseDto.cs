/*
 * Generic envelope of payload, API errors, response code and message, filled by DeserializeJson
 * from either envelope or bare-payload JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeTor.Models {
	public abstract class BaseDto<T> where T : new() {
		public T Payload { get; set; } = new T();
		public List<ApiError> ApiErrors { get; set; }
		public DataStoreResponseCode ResponseCode { get; set; }
		public string ResponseMessage { get; set; }

		public virtual void DeserializeJson<TU>(string json) where TU : BaseDto<T> {

			// A substring match anywhere, even inside a value, selects envelope parsing.
			if (json.Contains("apiErrors")) {
				var responseObj = JsonConvert.DeserializeObject<TU>(json);
				ApiErrors = responseObj.ApiErrors ?? new List<ApiError>();
				Payload = responseObj.Payload;

			} else {
				Payload = JsonConvert.DeserializeObject<T>(json);
			}
		}
	}
}
