/// <summary>
/// Logs errors, information and warnings from a message and arguments, checks assertions with A,
/// and has a switch that turns each of the four kinds on or off.
/// </summary>
public interface ILoggerManager
{
    bool EnableLogInfo { get; set; }
    bool EnableLogWarning { get; set; }
    bool EnableLogError { get; set; }
    bool EnableLogAssert { get; set; }
    void E(string message, params object[] args);
    void I(string message, params object[] args);
    void W(string message, params object[] args);
    void A(bool condition);
    void A(bool condition, string failString, params object[] args);
    void A(bool condition, bool pauseOnFail, string failString, params object[] args);
}
