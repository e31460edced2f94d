namespace nsoftware.IPWorksBLE.Cryptography
{
	internal interface IPayloadTransform
	{
		byte[] Payload();
		void Payload(byte[] payload);
	}
}
