/*
 * Holds one API error: a code, a description and a numeric type.
 */
namespace JaldeTor.Models {
	public class ApiError {
		public string Code { get; set; }
		public string Description { get; set; }
		public int ErrorType { get; set; }
	}
}
