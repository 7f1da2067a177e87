/*
 * Checks that PropertyChangedBase takes property names from lambda expressions. A setter's
 * notification carries the property's name, and a field access or a method call is rejected with
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using Telravio.Ui.Base.Bases;
using Xunit;

namespace Telravio.Ui.Base.Tests
{
    public class PropertyChangedBaseTests
    {
        private class Device : PropertyChangedBase
        {
            private string name;

            /// <summary>
            /// This is a public field, not a property, so GetPropertyName can be shown to reject
            /// it.
            /// </summary>
            public string Location = "Hall";

            public string Name
            {
                get => name;
                set
                {
                    name = value;
                    NotifyPropertyChanged(() => Name);
                }
            }
        }

        [Fact]
        public void NotifyPropertyChangedRaisesTheNameOfTheProperty()
        {
            var device = new Device();
            var raised = new List<string>();
            device.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            device.Name = "Gateway";

            Assert.Equal(new[] { "Name" }, raised);
        }

        [Fact]
        public void GetPropertyNameRejectsWhatIsNotAPropertyAccess()
        {
            var device = new Device();

            Assert.Throws<ArgumentException>(() => PropertyChangedBase.GetPropertyName(() => device.Location));
            // The outermost expression is the call to Trim, not a property access, so this is
            // rejected too.
            Assert.Throws<ArgumentException>(() => PropertyChangedBase.GetPropertyName(() => device.Name.Trim()));
        }
    }
}
