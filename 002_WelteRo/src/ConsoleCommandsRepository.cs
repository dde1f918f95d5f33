/*
 * Holds one shared map from command name to callback, reached through the lazily created Instance.
 * Registering a name again replaces its callback. Executing an unknown name returns a fixed
 * message and does not throw.
 */
using System.Collections.Generic;

public class ConsoleCommandsRepository
{
    static ConsoleCommandsRepository instance;
    Dictionary<string, ConsoleCommandCallback> repository;

    public ConsoleCommandsRepository()
    {
        repository = new Dictionary<string, ConsoleCommandCallback>();
    }

    public static ConsoleCommandsRepository Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConsoleCommandsRepository();
            }

            return instance;
        }
    }

    public void RegisterCommand(string command, ConsoleCommandCallback callback)
    {
        // Uses indexer assignment rather than Add, so a duplicate name overwrites the old callback
        // instead of throwing.
        repository[command] = new ConsoleCommandCallback(callback);
    }

    public bool HasCommand(string command)
    {
        return repository.ContainsKey(command);
    }

    public string ExecuteCommand(string command, string[] args)
    {
        if (HasCommand(command))
        {
            return repository[command](args);
        }
        else
        {
            return "Command not found";
        }
    }
}
