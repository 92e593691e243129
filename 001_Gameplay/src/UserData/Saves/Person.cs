/*
 * Stores a saved person's name, sex and appearance. The values are set in the constructor and
 * written to JSON through private setters.
 */
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class Person
    {
        [JsonProperty] public string Name { get; private set; }
        [JsonProperty] public Sex Sex { get; private set; }
        [JsonProperty] public PersonLook PersonLook { get; private set; }

        public Person(string name, Sex sex, PersonLook personLook)
        {
            Name = name;
            Sex = sex;
            PersonLook = personLook;
        }
    }
}
