// Stand-in for URLClient's Error: a transport failure (domain, code, description).
namespace URLClient
{
    public class Error
    {
        public Error(string domain, long code, string description)
        {
            Domain = domain;
            Code = code;
            Description = description;
        }

        public string Domain { get; private set; }

        public long Code { get; private set; }

        public string Description { get; private set; }

        public override string ToString()
        {
            return Domain + " " + Code + ": " + Description;
        }
    }
}
