// A stand-in for a MongoDB server, not MongoDB itself. It keeps its databases in memory and speaks
// as much of the wire protocol as the MongoDB driver needs in this project: the handshake, find
// (top-level equality, limit), insert, findAndModify with a replacement document, and delete.
// Usage: MongoStandIn [port] [readings.json], where the optional file is one Extended JSON document
// whose fields are namespaces ("ralnora.awlr_last_readings") holding arrays of documents.
using System.Net;
using System.Net.Sockets;
using System.Text;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

var port = 27017;
var collections = new Dictionary<string, List<BsonDocument>>();
var nextRequestId = 0;

foreach (var arg in args)
{
    if (int.TryParse(arg, out var number))
    {
        port = number;
    }
    else
    {
        foreach (var element in BsonDocument.Parse(File.ReadAllText(arg)))
        {
            Insert(element.Name, element.Value.AsBsonArray);
        }
    }
}

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"MongoDB stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

async Task Serve(TcpClient client)
{
    using (client)
    {
        var stream = client.GetStream();
        var header = new byte[16];
        try
        {
            while (true)
            {
                await stream.ReadExactlyAsync(header);
                var body = new byte[BitConverter.ToInt32(header, 0) - 16];
                await stream.ReadExactlyAsync(body);
                var requestId = BitConverter.ToInt32(header, 4);
                var reply = BitConverter.ToInt32(header, 12) switch
                {
                    2004 => OpQuery(body, requestId),
                    2013 => OpMsg(body, requestId),
                    var opCode => throw new NotSupportedException($"opCode {opCode}"),
                };
                await stream.WriteAsync(reply);
            }
        }
        catch (Exception ex) when (ex is EndOfStreamException or IOException)
        {
        }
    }
}

// Legacy OP_QUERY: the driver's first handshake, answered with an OP_REPLY.
byte[] OpQuery(byte[] body, int requestId)
{
    var offset = 4;
    var fullName = ReadCString(body, ref offset);
    var command = ReadDocument(body, offset + 8);
    if (command.Contains("$query"))
    {
        command = command["$query"].AsBsonDocument;
    }
    var result = Run(fullName[..fullName.IndexOf('.')], command).ToBson();
    var reply = new byte[20];
    BitConverter.GetBytes(1).CopyTo(reply, 16);
    return Message(requestId, 1, reply.Concat(result).ToArray());
}

// OP_MSG: a body section (kind 0) and document sequences (kind 1) that join the body as arrays.
byte[] OpMsg(byte[] body, int requestId)
{
    // A set checksumPresent flag only trims the trailing four bytes; this stub does not verify the
    // CRC-32C checksum, which MongoDB does.
    var end = (BitConverter.ToUInt32(body, 0) & 1) == 1 ? body.Length - 4 : body.Length;
    var offset = 4;
    BsonDocument command = new();
    var sequences = new List<BsonElement>();
    while (offset < end)
    {
        var kind = body[offset++];
        var size = BitConverter.ToInt32(body, offset);
        if (kind == 0)
        {
            command = ReadDocument(body, offset);
        }
        else
        {
            var sequenceEnd = offset + size;
            offset += 4;
            var name = ReadCString(body, ref offset);
            var documents = new BsonArray();
            for (; offset < sequenceEnd; offset += BitConverter.ToInt32(body, offset))
            {
                documents.Add(ReadDocument(body, offset));
            }
            sequences.Add(new BsonElement(name, documents));
        }
        offset += kind == 0 ? size : 0;
    }
    foreach (var sequence in sequences)
    {
        command[sequence.Name] = sequence.Value;
    }
    var result = Run(command["$db"].AsString, command).ToBson();
    return Message(requestId, 2013, new byte[5].Concat(result).ToArray());
}

byte[] Message(int responseTo, int opCode, byte[] payload)
{
    var header = new byte[16];
    BitConverter.GetBytes(16 + payload.Length).CopyTo(header, 0);
    BitConverter.GetBytes(Interlocked.Increment(ref nextRequestId)).CopyTo(header, 4);
    BitConverter.GetBytes(responseTo).CopyTo(header, 8);
    BitConverter.GetBytes(opCode).CopyTo(header, 12);
    return header.Concat(payload).ToArray();
}

string ReadCString(byte[] bytes, ref int offset)
{
    var end = Array.IndexOf(bytes, (byte)0, offset);
    var text = Encoding.UTF8.GetString(bytes, offset, end - offset);
    offset = end + 1;
    return text;
}

BsonDocument ReadDocument(byte[] bytes, int offset) =>
    BsonSerializer.Deserialize<BsonDocument>(bytes.AsSpan(offset, BitConverter.ToInt32(bytes, offset)).ToArray());

BsonDocument Run(string database, BsonDocument command)
{
    var name = command.GetElement(0).Name;
    var ns = $"{database}.{command[0]}";
    try
    {
        lock (collections)
        {
            switch (name)
            {
                case "hello":
                case "isMaster":
                case "ismaster":
                    return new BsonDocument
                    {
                        { name == "hello" ? "isWritablePrimary" : "ismaster", true },
                        { "helloOk", true },
                        { "maxBsonObjectSize", 16 * 1024 * 1024 },
                        { "maxMessageSizeBytes", 48000000 },
                        { "maxWriteBatchSize", 100000 },
                        { "localTime", DateTime.UtcNow },
                        { "logicalSessionTimeoutMinutes", 30 },
                        { "minWireVersion", 0 },
                        { "maxWireVersion", 21 },
                        { "ok", 1 },
                    };
                case "ping":
                case "endSessions":
                case "killCursors":
                    return new BsonDocument("ok", 1);
                case "find":
                    // This stub ignores sort, skip and projection, which MongoDB applies to find.
                    // It returns all matches in the first batch with cursor id 0.
                    var found = Collection(ns).Where(x => Matches(x, command.GetValue("filter", new BsonDocument()).AsBsonDocument));
                    var limit = Math.Abs(command.GetValue("limit", 0).ToInt32());
                    return new BsonDocument
                    {
                        { "cursor", new BsonDocument { { "firstBatch", new BsonArray(limit > 0 ? found.Take(limit) : found) }, { "id", 0L }, { "ns", ns } } },
                        { "ok", 1 },
                    };
                case "insert":
                    var documents = command["documents"].AsBsonArray;
                    Insert(ns, documents);
                    return new BsonDocument { { "n", documents.Count }, { "ok", 1 } };
                case "findAndModify":
                    return FindAndModify(Collection(ns), command);
                case "delete":
                    var deleted = 0;
                    foreach (var delete in command["deletes"].AsBsonArray.Select(x => x.AsBsonDocument))
                    {
                        var deleteLimit = delete["limit"].ToInt32() == 1 ? 1 : int.MaxValue;
                        var removed = 0;
                        Collection(ns).RemoveAll(x => removed < deleteLimit && Matches(x, delete["q"].AsBsonDocument) && ++removed > 0);
                        deleted += removed;
                    }
                    return new BsonDocument { { "n", deleted }, { "ok", 1 } };
                default:
                    return Error(59, $"no such command: '{name}'");
            }
        }
    }
    catch (Exception ex)
    {
        return Error(2, ex.Message);
    }
}

// This stub ignores upsert and sort. With no match it returns a null value and inserts nothing,
// whereas MongoDB inserts the replacement when upsert is true. With several matches it takes the
// first in insertion order rather than by sort.
BsonDocument FindAndModify(List<BsonDocument> list, BsonDocument command)
{
    var update = command["update"].AsBsonDocument;
    if (update.Names.Any(x => x.StartsWith('$')))
    {
        throw new NotSupportedException("the stand-in takes only a replacement document");
    }
    var index = list.FindIndex(x => Matches(x, command.GetValue("query", new BsonDocument()).AsBsonDocument));
    if (index < 0)
    {
        return new BsonDocument { { "lastErrorObject", new BsonDocument { { "n", 0 }, { "updatedExisting", false } } }, { "value", BsonNull.Value }, { "ok", 1 } };
    }
    var old = list[index];
    var replacement = update.DeepClone().AsBsonDocument;
    replacement.Remove("_id");
    replacement.InsertAt(0, new BsonElement("_id", old["_id"]));
    list[index] = replacement;
    return new BsonDocument
    {
        { "lastErrorObject", new BsonDocument { { "n", 1 }, { "updatedExisting", true } } },
        { "value", command.GetValue("new", false).ToBoolean() ? replacement : old },
        { "ok", 1 },
    };
}

bool Matches(BsonDocument document, BsonDocument filter) => filter.All(condition =>
    condition.Name.StartsWith('$') || condition.Value is BsonDocument { ElementCount: > 0 } value && value.GetElement(0).Name.StartsWith('$')
        ? throw new NotSupportedException($"the stand-in filters by top-level equality only, not by {condition.Name}")
        : document.GetValue(condition.Name, BsonNull.Value).Equals(condition.Value));

// MongoDB rejects a document whose _id already exists with a duplicate key error, but this stub
// adds it again, so one collection can hold two documents with the same _id.
void Insert(string ns, BsonArray documents)
{
    foreach (var document in documents.Select(x => x.AsBsonDocument))
    {
        if (!document.Contains("_id"))
        {
            document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
        }
        Collection(ns).Add(document);
    }
}

List<BsonDocument> Collection(string ns) =>
    collections.TryGetValue(ns, out var list) ? list : collections[ns] = new List<BsonDocument>();

BsonDocument Error(int code, string message) =>
    new BsonDocument { { "ok", 0 }, { "errmsg", message }, { "code", code } };
