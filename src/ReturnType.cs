/*
 * Enum with five values, numbered 0 to 4: Go, Next, Done, Send and Search.
 */
using Newtonsoft.Json;
using System.Net.Http;

namespace GardeRel
{
    public enum ReturnType
    {
        Go = 0,
        Next = 1,
        Done = 2,
        Send = 3,
        Search = 4
    }
}
