/*
 * Supplies a mail's subject, body, teardown hook, and attachment strings built for a work
 * directory.
 */
using System.Collections.Generic;

public interface ISupportMailSettings {
	string GetSubject();

	string GetBody();

	void OnMailUnSetup();

	List<string> CreateAttachFile(string workDir);
}
