/// <summary>
/// Operation result object (code an optionally a data return)
/// </summary>
public interface IOperationResult
{
    /// <summary>
    /// Operation result code
    /// </summary>
	object ResultCode { get; set; }

    /// <summary>
    /// Representa el resultado de una operacin
    /// </summary>
	object Result { get; set; }
}
