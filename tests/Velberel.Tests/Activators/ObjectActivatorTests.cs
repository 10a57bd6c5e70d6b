using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Model.Activators.Attributes;
using Xunit;

namespace Velberel.Tests.Activators
{
    public class ObjectActivatorTests
    {
        public class Greeter : EntityActivator
        {
            public Greeter(object entity) : base(entity) { }

            public override void Activate()
            {
                ((Greeted)_entityObj).Text = "ciao " + ((Greeted)_entityObj).Name;
            }
        }

        [ActivatorClass(typeof(Greeter))]
        public class Greeted
        {
            public Greeted() { Name = "mondo"; }
            public Greeted(string name) { Name = name; }
            public string Name;
            public string Text;
        }

        public class Derived : Greeted { }

        [Fact]
        public void RunsTheActivatorOfTheTypeAndOfItsSubclasses()
        {
            Assert.Equal("ciao mondo", ((Greeted)ObjectActivator.CreateInstance(typeof(Greeted))).Text);
            Assert.Equal("ciao Bolzano", ((Greeted)ObjectActivator.CreateInstance(typeof(Greeted), "Bolzano")).Text);
            Assert.Equal("ciao mondo", ((Derived)ObjectActivator.CreateInstance(typeof(Derived))).Text);
        }
    }
}
