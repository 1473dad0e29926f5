/*
 * Generates objects with random values chosen by property type: words for strings, 10 to 20 for
 * int, 10 to 1000 for nullable int, and random nullable Guids.
 */
using Bogus;
using System;

namespace Services.Reports.Internal;

public class DefaultFaker<T> : Faker<T> where T : class
{
    public DefaultFaker()
    {
        RuleForType(
                typeof(string), c => c.Random.Word()
        );
        RuleForType(typeof(int), c => c.Random.Number(10, 20));
        RuleForType(typeof(int?), f => (int?)f.Random.Number(10,1000));
        RuleForType(typeof(Guid?), f => (Guid?)f.Random.Guid());
    }
}
