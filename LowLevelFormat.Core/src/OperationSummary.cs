/*
 * A record and enum that describe an operation choice and whether it destroys data.
 */
namespace LowLevelFormat.Core;

public sealed record OperationSummary(
    OperationMode Mode,
    string Description,
    bool Destructive,
    string WarningText);

public enum OperationMode
{
    FullWipe,
    QuickWipe,
    Trim,
}
