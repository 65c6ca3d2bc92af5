/*
 * Application exception whose parameterless constructor always sets the message "Rate limit
 * exceeded".
 */
using System;

namespace Dradavex.MyBoardGameCollection.Exceptions
{
    public class RateLimitExceededException : ApplicationException
    {
        public RateLimitExceededException() : base("Rate limit exceeded")
        {

        }
    }
}
