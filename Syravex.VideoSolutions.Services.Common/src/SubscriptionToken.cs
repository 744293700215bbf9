using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Identifies a subscription made with the subscription manager; two tokens are equal when
	/// they carry the same id.
	/// </summary>
	[Serializable]
	public class SubscriptionToken
	{
		private readonly Guid m_id;
		private readonly SubscriptionToken[] m_parts;

		/// <summary>
		/// Creates a token with a new id.
		/// </summary>
		public SubscriptionToken() : this(null)
		{
		}

		/// <summary>
		/// Creates a token that stands for several subscriptions made together.
		/// </summary>
		internal SubscriptionToken(SubscriptionToken[] parts)
		{
			m_id = Guid.NewGuid();
			m_parts = parts ?? new SubscriptionToken[0];
		}

		/// <summary>
		/// The id of the subscription.
		/// </summary>
		public Guid Id
		{
			get { return m_id; }
		}

		/// <summary>
		/// The tokens of the subscriptions this one stands for; empty for a single subscription.
		/// </summary>
		internal SubscriptionToken[] Parts
		{
			get { return m_parts; }
		}

		/// <summary>
		/// Tokens are equal when their ids are.
		/// </summary>
		public override bool Equals(object obj)
		{
			SubscriptionToken other = obj as SubscriptionToken;
			return other != null && other.m_id == m_id;
		}

		/// <summary>
		/// The hash of the id.
		/// </summary>
		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}
	}
}
