/*
 * Tests the initialization framework. An InitializationBehaviour runs AwakeEx as a coroutine and
 * stays disabled until it finishes, and only then is OnEnableEx called. The Initializer added in
 * the test constructor must be in the scene, and its locks hold back initialization. Injection
 * looks for services by type, by object name, through named providers, or through name selectors,
 * starting from the asking component and going up its parents, with global providers tried as
 * well.
 */
using System;
using System.Collections;
using TordeRel;
using TordeRel.Coroutines.CustomCoroutines;
using UnityEngine;
using Xunit;

public class InitializationTests : EngineTest
{
	public class Service : InitializationBehaviour
	{
		public readonly CustomYieldInstruction ready = new CustomYieldInstruction();

		protected override IEnumerable AwakeEx()
		{
			// The service counts as initialized only once ready is completed.
			yield return ready;
		}
	}

	public class Client : InitializationBehaviour
	{
		public Service service;
		public int enabledEx;

		protected override IEnumerable AwakeEx()
		{
			// GetService fills the field at once and yields a wait that holds until that service
			// has finished its own initialization.
			yield return GetService(out service);
		}

		protected override void OnEnableEx()
		{
			enabledEx++;
		}
	}

	public class Labelled : MonoBehaviour
	{
		public string label;
	}

	public class LabelNameSelector : InjectionNameSelector
	{
		/// <summary>
		/// Applies only to Labelled components, which it names by their label field.
		/// </summary>
		public override Type[] SupportedTypes { get { return new[] { typeof(Labelled) }; } }

		public override string GetName(Component component)
		{
			return ((Labelled)component).label;
		}
	}

	public class Provider : MonoBehaviour, TordeRel.IServiceProvider, INamedServiceProvider
	{
		public string Name { get { return "audio"; } }
		public object Service { get { return "the audio service"; } }

		/// <summary>
		/// Only "db" gives a value; any other name returns null.
		/// </summary>
		public object GetService(Type type, string name)
		{
			return name == "db" ? new Uri("db://local") : null;
		}
	}

	public InitializationTests()
	{
		new GameObject("Initializer").AddComponent<Initializer>();
	}

	[Fact]
	public void ABehaviourIsEnabledOnlyOnceTheServiceItWaitsForIsInitialized()
	{
		var parent = new GameObject("services");
		Service service = parent.AddComponent<Service>();
		var child = new GameObject("client");
		child.transform.parent = parent.transform;
		Client client = child.AddComponent<Client>();
		// The service is injected at once from the parent, but the client stays disabled without
		// OnEnableEx until the service finishes.
		Assert.Same(service, client.service);
		Assert.False(client.enabled);
		Assert.Equal(0, client.enabledEx);

		// Completing the service's wait enables the service, which then lets the client enable and
		// call OnEnableEx once.
		service.ready.Complete();
		Assert.True(service.enabled);
		Assert.True(client.enabled);
		Assert.Equal(1, client.enabledEx);
	}

	[Fact]
	public void ALockHoldsInitializationUntilItIsDisposed()
	{
		IDisposable first = Initializer.Lock();
		IDisposable second = Initializer.Lock();
		Client client = new GameObject("client").AddComponent<Client>();
		first.Dispose();
		// Disposing the same lock twice releases it only once, so the second lock still holds
		// initialization.
		first.Dispose();
		Assert.Equal(0, client.enabledEx);

		second.Dispose();
		Assert.Equal(1, client.enabledEx);
		// With no Service in reach, the missing service is logged and the client initializes all the same.
		Assert.Contains("Error: Could not inject \"InitializationTests+Service\" into \"client (InitializationTests+Client)\"", logs);
	}

	[Fact]
	public void WithoutAnInitializerEnablingThrows()
	{
		// Reset removes the Initializer added by the constructor and the log subscription, so the
		// subscription is added again.
		EngineHost.Reset();
		Application.logMessageReceived += (condition, stackTrace, type) => logs.Add(type + ": " + condition);
		new GameObject("client").AddComponent<Client>();

		Assert.Contains("Exception: InvalidOperationException: Initializer is not in scene", logs);
	}

	[Fact]
	public void ServicesAreFoundByTypeNameProviderAndSelector()
	{
		var root = new GameObject("root");
		root.AddComponent<Provider>();
		Labelled hero = new GameObject("someone").AddComponent<Labelled>();
		hero.label = "hero";
		hero.transform.parent = root.transform;
		Labelled leaf = new GameObject("leaf").AddComponent<Labelled>();
		leaf.transform.parent = hero.transform;

		Assert.Same(leaf, Injection.Get<Labelled>(leaf));
		// "hero" is found on the parent through the selector's label; "leaf" is found by its game
		// object name.
		Assert.Same(hero, Injection.Get<Labelled>(leaf, "hero"));
		Assert.Same(leaf, Injection.Get<Labelled>(leaf, "leaf"));
		// The root Provider answers "audio" with its Service value and "db" through GetService;
		// "cache" resolves to null.
		Assert.Equal("the audio service", Injection.Get<string>(leaf, "audio"));
		Assert.Equal(new Uri("db://local"), Injection.Get<Uri>(leaf, "db"));
		Assert.Null(Injection.Get<Uri>(leaf, "cache"));

		var global = new GameObject("global").AddComponent<Provider>();
		Injection.AddGlobalNamedServiceProvider(global);
		// An object with no provider among its parents still resolves "db" through the global
		// provider.
		Assert.NotNull(Injection.Get<Uri>(new GameObject("alone").AddComponent<Labelled>(), "db"));
		// Unregistered so the global provider does not carry into later lookups.
		Injection.RemoveGlobalNamedServiceProvider(global);
	}

	[Fact]
	public void SettingsReadTheirDefaults()
	{
		TordeRelSettings.DebugInjection = true;
		TordeRelSettings.DebugInjectionPaths = "Root/Child";

		// Writes do not hold: the reads still return false and an empty string.
		Assert.False(TordeRelSettings.DebugInjection);
		Assert.Equal(string.Empty, TordeRelSettings.DebugInjectionPaths);
	}

	[Fact]
	public void TemplatesAreDisabledOnAwakeOrWhenBaked()
	{
		var template = new GameObject("template");
		template.AddComponent<TordeRel.Bakers.BakeDisableGameObject>();
		// Adding the baker deactivates the object at once; the component itself is removed one
		// frame later.
		Assert.False(template.activeSelf);
		Assert.NotNull(template.GetComponent<TordeRel.Bakers.BakeDisableGameObject>());
		EngineHost.Frame();
		Assert.Null(template.GetComponent<TordeRel.Bakers.BakeDisableGameObject>());

		var baked = new GameObject("baked");
		IBakeable baker = baked.AddComponent<TordeRel.Bakers.BakeDisableGameObject>();
		baked.SetActive(true);
		// Baking deactivates the object and removes the component immediately.
		baker.Bake();
		Assert.False(baked.activeSelf);
		Assert.Null(baked.GetComponent<TordeRel.Bakers.BakeDisableGameObject>());
	}
}
