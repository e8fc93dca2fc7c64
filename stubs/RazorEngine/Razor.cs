// Stand-in for RazorEngine's Razor.Parse (RazorEngine 3.3.0 needs the old .NET Framework): the
// template is compiled and rendered by RazorLight.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using RazorLight;

namespace RazorEngine
{
    public static class Razor
    {
        private static readonly Dictionary<Assembly, RazorLightEngine> Engines = new Dictionary<Assembly, RazorLightEngine>();

        /// <summary>
        /// Renders the template (which may start with an @model line) with the model. The model's
        /// assembly is added to the compilation references, so the template compiles whatever the
        /// entry program is (a console app or a test host). Compiled templates are cached under a hash
        /// of their text (RazorLight writes the key into the generated code, so the text itself can't be it).
        /// </summary>
        public static string Parse(string template, object model)
        {
            Assembly assembly = model.GetType().Assembly;
            RazorLightEngine engine;
            lock (Engines)
            {
                if (!Engines.TryGetValue(assembly, out engine))
                {
                    engine = new RazorLightEngineBuilder()
                        .UseNoProject()
                        .UseMemoryCachingProvider()
                        .AddMetadataReferences(MetadataReference.CreateFromFile(assembly.Location))
                        .Build();
                    Engines.Add(assembly, engine);
                }
            }
            string key = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(template)));
            return Task.Run(() => engine.CompileRenderStringAsync(key, template, model)).GetAwaiter().GetResult();
        }
    }
}
