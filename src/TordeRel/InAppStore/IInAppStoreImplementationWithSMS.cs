/*
 * Optional SMS confirmation step: decide whether to ask for a code, verify it, and apply it to a
 * product.
 */
using UnityEngine;

namespace TordeRel.InAppStore
{
	public interface IInAppStoreImplementationWithSMS
	{
		bool ShouldAskForConfirmationCode();
		bool VerifyConfirmationCode(string code);
		void ApplyConfirmationCode(string code, string productId);
	}
}
