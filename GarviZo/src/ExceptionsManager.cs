namespace GarviZo;

using System;

// Gestione delle exceptions a livello form: permette di reperire
// la stringa d'errore nel parent appena chiuso il child
class ExceptionsManager {

    private Exception? _lastException;

    /// <summary>
    /// Write-only. The message is read back through LastExceptionMessage after the child closes.
    /// </summary>
    public Exception LastException
    {
        set
        {
            _lastException = value;
        }
    }

    public string LastExceptionMessage
    {
        get
        {
            // LastException must have been set before this is read.
            return _lastException.Message.ToString();
        }
    }

    public ExceptionsManager() {
        _lastException = null;
    }
}
