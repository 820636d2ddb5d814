/*
 * Exposes a settable IIdObject that holds the environment information.
 */
namespace BraviDor.Data.BusinessObjects
{
    public interface IEnvironmentInfo
    {
        IIdObject EnvironmentInfo { get; set; }
    }
}
