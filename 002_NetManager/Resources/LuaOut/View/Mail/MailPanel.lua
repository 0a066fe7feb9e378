-- The Mail panel.
MailPanel = {}
