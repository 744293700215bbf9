/*
 * Empty data-contract base whose KnownType list lets a Credentials-typed member carry
 * IdResourceCredentials, CustomCredentials or UserNameCredentials instances.
 */
namespace Syravex.Video.Modules.Services.Interface
{
    using System.Runtime.Serialization;

    using Syravex.Video.Modules.Services.Interface.Data;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(IdResourceCredentials))]
    [KnownType(typeof(CustomCredentials))]
    [KnownType(typeof(UserNameCredentials))]
    public class Credentials
    {
    }
}
