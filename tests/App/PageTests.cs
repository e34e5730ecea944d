/*
 * Uses reflection to find every type in the app assembly, other than App, that has a parameterless
 * constructor and a generated non-public InitializeComponent. It then creates each one and checks
 * that every generated field is set afterwards.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Reflection;
using Xunit;

namespace VelneVel.Tests.App
{
    public class PageTests
    {
        [Fact]
        public void EveryPageAndViewLoadsItsXamlAndSetsItsNamedFields()
        {
            // The harness starts the app, so the views are created inside a running application.
            using var app = new AppHarness();
            var views = typeof(Pelnenix.VelneVel.Core.App).Assembly.GetTypes()
                .Where(t => t != typeof(Pelnenix.VelneVel.Core.App) && t.GetConstructor(Type.EmptyTypes) != null
                            && t.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic)?.GetCustomAttribute<GeneratedCodeAttribute>() != null)
                .ToList();
            // Pinning the count means adding or removing a XAML file makes this test fail until
            // the number is updated.
            Assert.Equal(49, views.Count); // the XAML files less App

            foreach (var type in views)
            {
                var view = Activator.CreateInstance(type);
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                             .Where(f => f.GetCustomAttribute<GeneratedCodeAttribute>() != null))
                {
                    // The message names the type and the field, so a failure shows which named
                    // element was not set.
                    Assert.True(field.GetValue(view) != null, $"{type.Name}.{field.Name}");
                }
            }
        }
    }
}
