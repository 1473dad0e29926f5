/*
 * Reports a failed delete, optionally listing the tables named as conflicting. The constructor
 * that takes tables copies their names and builds its own text, which Message returns in place of
 * the message passed to the base; the other constructors leave Message as the base gives it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Exceptions;

[Serializable]
public class DeleteException : ApplicationException
{
    private string _message;

    public const string Name = "CommonException_DeleteValidationError";

    public List<string> ConflictedTables { get; set; }
    /// <summary>
    /// Only the constructor with conflicted tables fills this; the other constructors return
    /// the base message.
    /// </summary>
    public override string Message => this._message ?? base.Message;

    /// <summary>
    /// The built text is not restored by this constructor, so Message falls back to the base
    /// message.
    /// </summary>
    protected DeleteException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public DeleteException()
    {
    }

    /// <summary>
    /// The message argument reaches only the base. A null conflictedTables throws
    /// NullReferenceException in the copy loop.
    /// </summary>
    public DeleteException(string message, List<string> conflictedTables, string typeName, object obj = null)
        : base(message)
    {
        this.ConflictedTables = new List<string>();
        foreach (var table in conflictedTables)
        {
            var item = string.Empty;
            item = table;
            this.ConflictedTables.Add(item);
        }

        // Example: typeName "Map", an obj whose ToString is "42", and tables A and B give "Entity:
        // Map(42), conflicted tables: A,B".
        _message = $"Entity: {typeName}{(obj != null ? "(" + obj.ToString() + ")" : string.Empty)}, conflicted tables: {string.Join(",", this.ConflictedTables)}";
    }

    public DeleteException(string message)
        : base(message)
    {
    }

    public DeleteException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
