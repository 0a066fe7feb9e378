-- The ActivityRegister panel.
ActivityRegisterPanel = {}
