using System;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// The service handed to the analysis view models (also called PwaService).
    /// </summary>
    public interface IPritenoService
    {
        Action<string> OnError { get; set; }
    }

    /// <summary>
    /// The service handed to the analysis view models (also called PwaService): the add-in sets <see cref="OnError"/> to show the errors.
    /// </summary>
    public class PritenoService : IPritenoService
    {
        public Action<string> OnError { get; set; }
    }
}
