// Stand-in for the in-app billing plug-in (StoreKit / the Android store, native, not part of this
// build). Billing always answers "not paid": RequestProductInfo reports buyItem(false) with no
// receipt, and RestoreProducts finds nothing to restore. Like a real store, the answer comes
// later, on the next frame, from a hidden object's Update, not from inside the request call.
// Only a test's own call to TestCompletePurchase can make it report a purchase; game and Host
// code never call it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreKitManager
{
	public static event Action<bool>	buyItem;
	public static event Action<string>	receipt;
	public static event Action<string>	restore;
	public static event Action			restoreFinished;

	// Each answer with the frame it was asked for in.
	static Queue<KeyValuePair<int, Action>>	s_Answers	= new Queue<KeyValuePair<int, Action>>();
	static Answerer			s_Answerer;
	static string			s_TestReceipt;

	public static void InitStore()	{ }
	public static void StoreStart()	{ }
	public static void StoreEnd()	{ }

	public static void RequestProductInfo(int productId)
	{
		Debug.Log("[StoreKit] purchase request for product " + productId);
		Answer(delegate {
			if(s_TestReceipt != null)
			{
				string r = s_TestReceipt;
				s_TestReceipt = null;
				Debug.Log("[StoreKit] product " + productId + ": paid (test)");
				// The receipt comes before buyItem: the buyItem handlers unsubscribe the receipt
				// handler.
				if(receipt != null) receipt(r);
				if(buyItem != null) buyItem(true);
			}
			else
			{
				Debug.Log("[StoreKit] product " + productId + ": not paid");
				if(buyItem != null) buyItem(false);
			}
		});
	}

	public static void RestoreProducts()
	{
		Debug.Log("[StoreKit] restore request");
		Answer(delegate {
			Debug.Log("[StoreKit] restore: nothing to restore");
			if(restoreFinished != null) restoreFinished();
		});
	}

	public static void ShowCompleteWindow()
	{
		Debug.Log("[StoreKit] purchase complete");
	}

	public static void ShowFailedErrorWindow()
	{
		Debug.Log("[StoreKit] purchase failed");
	}

	/// <summary>
	/// For tests only. The product request now waiting for its answer, or else the next one, is
	/// answered as paid: receipt(receiptText) is raised, then buyItem(true), on the frame the answer
	/// comes. The game's receipt handlers split receiptText on tabs and read at least ten fields;
	/// field 1 ends in ".&lt;product id&gt;".
	/// </summary>
	public static void TestCompletePurchase(string receiptText)
	{
		s_TestReceipt = receiptText ?? string.Empty;
	}

	static void Answer(Action answer)
	{
		if(s_Answerer == null)
		{
			// A new engine run (or the first use): answers queued for a destroyed one are dropped.
			s_Answers.Clear();
			GameObject go = new GameObject("StoreKitManager");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Answerer = go.AddComponent<Answerer>();
		}
		s_Answers.Enqueue(new KeyValuePair<int, Action>(Engine.FrameCount, answer));
	}

	// Raises the queued answers on a frame after the one they were asked for in.
	class Answerer : MonoBehaviour
	{
		void Update()
		{
			while(s_Answers.Count > 0 && s_Answers.Peek().Key < Engine.FrameCount)
			{
				s_Answers.Dequeue().Value();
			}
		}
	}
}
